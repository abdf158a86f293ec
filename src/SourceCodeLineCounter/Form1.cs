/*
 * Counts lines in source files. Count reads the folder box and the semicolon-separated patterns,
 * gathers every matching file in that folder and all its subfolders, and shows one row per file
 * with its total lines and its lines holding any non-whitespace character, then a totals label.
 * Browse only fills the folder box that Count reads. About shows a dialog from a shared library
 * and ends the process if that dialog left this form disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Drarotra.Dialogs.About;
using Drarotra.OftenNeededMethods;

namespace SourceCodeLineCounter
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = txtFolder.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtFolder.Text = fbd.SelectedPath;
            }
        }

        private void btnCount_Click(object sender, EventArgs e)
        {
            // The folder is trimmed before the existence check. On an empty or missing folder the
            // method returns before the list is cleared, so earlier results stay on screen.
            string folder = txtFolder.Text.Trim();
            if (folder == string.Empty || !Directory.Exists(folder))
            {
                MessageBox.Show("Please type or browse to an existing folder.", "No Folder to Count");
                return;
            }

            // A file matching several patterns is counted once
            SortedSet<string> files = new SortedSet<string>();
            // Each pattern is trimmed, and blank entries such as one after a trailing ';' are
            // skipped. For example, "*.txt; *.cs;a.*" makes three searches, and the set keeps a.cs
            // only once even though two of them match it.
            foreach (string pattern in txtPatterns.Text.Split(';'))
            {
                if (pattern.Trim() != string.Empty)
                {
                    files.UnionWith(Directory.GetFiles(folder, pattern.Trim(), SearchOption.AllDirectories));
                }
            }

            lvResults.Items.Clear();
            int totalLines = 0;
            int totalCodeLines = 0;
            foreach (string file in files)
            {
                // ReadAllLines gives no extra empty line for a trailing newline, so "class
                // A\r\n{\r\n\r\n}\r\n" is 4 lines, of which 3 count as code.
                string[] lines = File.ReadAllLines(file);
                int codeLines = 0;
                foreach (string line in lines)
                {
                    // Any line with a non-whitespace character counts as a code line, so comment
                    // lines count too.
                    if (TextUtils.returnNumNonWhitespaceChars(line) > 0)
                    {
                        codeLines++;
                    }
                }
                // Paths from GetFiles start with the folder text as typed. Cutting its length and
                // trimming separators gives the same relative path whether or not the folder ends
                // in a separator: "sub/b.cs".
                string relativePath = file.Substring(folder.Length).TrimStart(
                    Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                lvResults.Items.Add(new ListViewItem(new string[] {
                    relativePath, lines.Length.ToString(), codeLines.ToString() }));
                totalLines += lines.Length;
                totalCodeLines += codeLines;
            }
            lblTotals.Text = "Files: " + files.Count + "    Lines: " + totalLines + "    Code lines: " + totalCodeLines;
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
            clsAbout about = new clsAbout(340, 300);
            about.caption = "About Source Code Line Counter";
            about.emailLink = "developer@mail.example";
            about.aboutLink = "http://linecounter.example/";
            about.showAbout();
            // Mono loses the quit of an Application.Exit called inside the About dialog, which
            // closed this form, so the program ends here
            if (IsDisposed)
            {
                Environment.Exit(0);
            }
        }
    }
}
