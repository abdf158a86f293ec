/*
 * Drives Form1 through its real controls, the way xUnit tests do. Each test gets a newly shown
 * form and a random temp folder, and Dispose removes both. The click helper runs a button click
 * while a 100 ms timer records each modal dialog it opens and closes it later. The count and
 * results helpers fill the boxes and read the list back. The About tests go through clickInAbout,
 * which runs test code inside the About dialog's message loop and rethrows any failure once the
 * click returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SourceCodeLineCounter.Tests
{
    // Drives Form1 as a user does: fills its boxes and clicks its buttons. Each modal dialog that a
    // click opens is recorded as "caption: text", handed to onDialog, then closed on a later tick.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own form
        /// and folder.
        /// </summary>
        private readonly Form1 form = new Form1();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Only direct children of the parent are searched, and First throws if no control matches
        /// by name or text.
        /// </summary>
        private static T find<T>(Control parent, string nameOrText) where T : Control
        {
            return parent.Controls.OfType<T>().First(c => c.Name == nameOrText || c.Text == nameOrText);
        }

        /// <summary>
        /// A modal dialog's ShowDialog pumps messages, so this timer keeps ticking while click() is
        /// blocked. On the first tick that sees a new modal form, the form is recorded and handed
        /// to onDialog. On any later tick where it is still on top, it is closed. The returned list
        /// is in opening order and is empty when no dialog appeared.
        /// </summary>
        private static List<string> click(Action click, Action<Form> onDialog)
        {
            List<string> dialogs = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The last modal form in OpenForms is the innermost one, so a message box opened
                // from About is handled before About itself.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (top != null && seen.Add(top))
                {
                    // Mono's MessageBox keeps its message in this field
                    FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Forms without that field, such as the About dialog, are recorded as
                    // "caption: " with nothing after the colon.
                    dialogs.Add(top.Text + ": " + (text == null ? "" : text.GetValue(top)));
                    onDialog(top);
                }
                else if (top != null)
                {
                    // A dialog is closed at least one tick after it was recorded, which gives
                    // onDialog time to work on it first.
                    top.Close();
                }
            };
            timer.Start();
            // Returns only once every dialog this click opened has been closed.
            click();
            timer.Dispose();
            return dialogs;
        }

        // Opens About with Form1's button and, once it shows, runs inAbout on it
        private List<string> clickInAbout(Action<Form> inAbout)
        {
            // An Assert failing inside the dialog's message loop is caught and stored here, then
            // rethrown after click returns so xUnit reports it.
            Exception failure = null;
            List<string> dialogs = click(find<Button>(form, "btnAbout").PerformClick, delegate(Form dialog)
            {
                if (dialog.Text == "About Source Code Line Counter")
                {
                    // BeginInvoke runs inAbout after this tick handler has returned, not inside
                    // it. Dialogs that inAbout opens are then recorded and closed by later ticks,
                    // and About closes once inAbout is done.
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        try { inAbout(dialog); } catch (Exception e) { failure = e; }
                    });
                }
            });
            if (failure != null)
            {
                throw failure;
            }
            return dialogs;
        }

        // Raises Click as a mouse click does (a LinkLabel has no PerformClick)
        private static void clickOn(Form dialog, string text)
        {
            // OnClick is protected on Control, so reflection calls it to raise the Click event.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(find<Control>(dialog, text), new object[] { EventArgs.Empty });
        }

        private List<string> count(string folderText, string patterns)
        {
            find<TextBox>(form, "txtFolder").Text = folderText;
            find<TextBox>(form, "txtPatterns").Text = patterns;
            // Count's message box, if any, is recorded and closed, and needs no extra handling.
            return click(find<Button>(form, "btnCount").PerformClick, delegate { });
        }

        private string[][] results()
        {
            // Each row comes back as its subitem texts: relative path, lines, code lines.
            return find<ListView>(form, "lvResults").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        [Fact]
        public void countListsEachMatchingFileWithItsLinesAndCodeLinesThenTheTotals()
        {
            // a.cs has 4 lines, and its blank third line leaves 3 code lines. sub/b.cs has " \t"
            // and "int x;", giving 2 lines and 1 code line. c.txt matches only a .txt pattern.
            File.WriteAllText(Path.Combine(folder, "a.cs"), "class A\r\n{\r\n\r\n}\r\n");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "b.cs"), " \t\nint x;\n");
            File.WriteAllText(Path.Combine(folder, "c.txt"), "text\n");

            Assert.Equal("*.cs", find<TextBox>(form, "txtPatterns").Text);
            // An empty dialog list means Count showed no message box.
            Assert.Empty(count(folder, "*.cs"));
            Assert.Equal(new[] { new[] { "a.cs", "4", "3" }, new[] { Path.Combine("sub", "b.cs"), "2", "1" } }, results());
            Assert.Equal("Files: 2    Lines: 6    Code lines: 4", find<Label>(form, "lblTotals").Text);

            // Several patterns, with spaces; a file that two of them match is listed once
            count(folder + Path.DirectorySeparatorChar, "*.txt; *.cs;a.*");
            // Rows are in sorted path order, and a folder typed with a trailing separator still
            // gives paths with no leading separator. Adding c.txt's single line raises the totals
            // to 7 and 5.
            Assert.Equal(new[] { "a.cs", "c.txt", Path.Combine("sub", "b.cs") }, results().Select(r => r[0]));
            Assert.Equal("Files: 3    Lines: 7    Code lines: 5", find<Label>(form, "lblTotals").Text);
        }

        [Fact]
        public void countWithoutAnExistingFolderGivesAMessageAndCountsNothing()
        {
            File.WriteAllText(Path.Combine(folder, "a.cs"), "a\n");
            // Both an empty folder box and a folder that does not exist must give the same
            // message.
            foreach (string folderText in new[] { "", Path.Combine(folder, "missing") })
            {
                Assert.Equal(new[] { "No Folder to Count: Please type or browse to an existing folder." },
                    count(folderText, "*.cs"));
                Assert.Empty(results());
            }
        }

        [Fact]
        public void aboutShowsThePictureTheLinkAndFourButtons()
        {
            List<string> dialogs = clickInAbout(delegate(Form about)
            {
                Assert.Equal(new[] { "&Donate", "&Credits", "&Update", "&Email" },
                    about.Controls.OfType<Button>().Select(b => b.Text));
                Assert.NotNull(about.Controls.OfType<PictureBox>().Single().Image);
                Assert.Equal("http://linecounter.example/", about.Controls.OfType<LinkLabel>().Single().Text);
            });
            // The About dialog is the only dialog, and its recorded text is empty.
            Assert.Equal(new[] { "About Source Code Line Counter: " }, dialogs);
        }

        [Fact]
        public void creditsShowsTheCreditsText()
        {
            List<string> dialogs = clickInAbout(about => clickOn(about, "&Credits"));
            // dialogs[0] is always the About dialog, so index 1 is the first dialog opened from
            // inside it.
            Assert.StartsWith("\"Solleno's Source Cpde Line Counter\" Credits: Source Code Line Counter", dialogs[1]);
        }

        [Fact]
        public void updateComparesTheOfferedVersionOrSaysTheFileIsMissing()
        {
            // clsAbout looks in <ApplicationData>\Drarotra\SourceCodeLineCounter\, which Mono takes from XDG_CONFIG_HOME
            string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // The original value is saved above and restored in finally even when a click fails.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            string appData = Directory.CreateDirectory(Path.Combine(folder, "Drarotra", "SourceCodeLineCounter")).FullName;
            string infoFile = Path.Combine(folder, "info.txt");
            List<string> dialogs;
            try
            {
                dialogs = clickInAbout(delegate(Form about)
                {
                    // This first Update runs before updateURL.txt exists and gives the failure
                    // dialog. The next two serve info.txt through a file URI with versions 0.9 and
                    // 99.0.
                    clickOn(about, "&Update");
                    File.WriteAllText(Path.Combine(appData, "updateURL.txt"), new Uri(infoFile).AbsoluteUri + "\n");
                    foreach (string version in new[] { "0.9", "99.0" })
                    {
                        File.WriteAllText(infoFile, "Counter|" + version + "\nSetup|" + new Uri(infoFile).AbsoluteUri + "\n");
                        clickOn(about, "&Update");
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            }
            // Four dialogs: About, then one for each of the three Update clicks.
            Assert.Equal(4, dialogs.Count);
            Assert.StartsWith("Failed to retrieve update info: ", dialogs[1]);
            Assert.StartsWith("No update is currently available: You are using the most recent version", dialogs[2]);
            Assert.StartsWith("Update Available: There is an update available: version 99.0.", dialogs[3]);
        }

        [Fact]
        public void donateAsksBeforeItOpensTheDonatePage()
        {
            List<string> dialogs = clickInAbout(about => clickOn(about, "&Donate"));
            // Two dialogs: About, and the Donate prompt that the timer closes. Nothing else opens
            // after it.
            Assert.Equal(2, dialogs.Count);
            Assert.StartsWith("Donate: If you click the \"OK\" button below", dialogs[1]);
        }

        [Fact]
        public void emailAndTheLinkHandTheirAddressesToTheShell()
        {
            // Mono cannot shell-open a mailto: or web address, so each reaches the shell and shows why it failed
            List<string> dialogs = clickInAbout(delegate(Form about)
            {
                clickOn(about, "&Email");
                clickOn(about, "http://linecounter.example/");
            });
            Assert.Equal(3, dialogs.Count);
            // The failure messages come in click order: Email's first, then the link's.
            Assert.StartsWith("Exception in clsAbout.picAbout_Click(): ", dialogs[1]);
            Assert.StartsWith("Error in clsAbout.lnkAbout_Click(): ", dialogs[2]);
        }
    }
}
