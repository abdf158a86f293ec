/*
 * Builds and shows a modal About dialog entirely in code, using the size, colours, caption, link,
 * e-mail and picture path that the caller sets on an instance before calling showAbout. Each
 * button and the picture are wired to handlers that open a mailto link, show the credits resource,
 * check for an update, or open a donation page. The update check and the donate button both read a
 * one-line URL file from the per-user folder held in specFldrAppData. The update check then
 * downloads a version file into that same folder, compares the offered version with
 * Application.ProductVersion and can download the installer and exit the application.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Drarotra.Dialogs.About
{
    /// <summary>
    /// Holds the dialog settings between construction and showAbout, so properties changed after
    /// one showAbout call take effect on the next.
    /// </summary>
    internal class clsAbout
    {
        public const string MatchEmailPattern =
            @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

        #region Privates
        private int _aboutDlgWidth;
        private int _aboutDlgHeight;
        private string _email;
        private string _link;
        private string _devPicPath;
        private string _caption;
        private Color _frmBackCol;
        private Color _picBoxBackCol;
        private BorderStyle _picBorderStyle;
        #endregion

        /// <summary>
        /// Ends with a backslash so file names such as updateURL.txt, temp.txt and donateURL.txt
        /// can be appended directly.
        /// </summary>
        public string specFldrAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
            @"\Drarotra\SourceCodeLineCounter\";

        #region Constructors
        /// <summary>
        /// Assigns through the properties rather than the fields so the minimum sizes apply from
        /// the start, e.g. clsAbout(120, 300) yields a 150 by 300 dialog.
        /// </summary>
        public clsAbout(int width, int height)
        {
            AboutDlgWidth = width;
            AboutDlgHeight = height;
        }
        #endregion

        #region Properties
        public int AboutDlgWidth
        {
            get
            {
                return _aboutDlgWidth;
            }
            set
            {
                _aboutDlgWidth = value;
                // Values below 150, including negatives, are raised to 150; larger values are kept
                // as given.
                if (_aboutDlgWidth < 150)
                {
                    _aboutDlgWidth = 150;
                }
            }
        }
        public int AboutDlgHeight
        {
            get
            {
                return _aboutDlgHeight;
            }
            set
            {
                _aboutDlgHeight = value;
                // Values below 100 are raised to 100.
                if (_aboutDlgHeight < 100)
                {
                    _aboutDlgHeight = 100;
                }
            }
        }
        /// <summary>
        /// Not checked when set; isEmail validates it only when the e-mail button or the picture is
        /// clicked.
        /// </summary>
        public string emailLink
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
            }
        }
        /// <summary>
        /// Serves both as the link label's visible text and as the target passed to Process.Start
        /// when the label is clicked.
        /// </summary>
        public string aboutLink
        {
            get
            {
                return _link;
            }
            set
            {
                _link = value;
            }
        }
        /// <summary>
        /// Read only when loading the embedded picture resource throws.
        /// </summary>
        public string devPicPath
        {
            get
            {
                return _devPicPath;
            }
            set
            {
                _devPicPath = value;
            }
        }
        public string caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }
        public Color AboutBackColor
        {
            get
            {
                return _frmBackCol;
            }
            set
            {
                _frmBackCol = value;
            }
        }
        public Color PicBoxBackColor
        {
            get
            {
                return _picBoxBackCol;
            }
            set
            {
                _picBoxBackCol = value;
            }
        }
        public BorderStyle PicBorderStyle
        {
            get
            {
                return _picBorderStyle;
            }
            set
            {
                _picBorderStyle = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a fresh form and controls on every call, so repeated calls never share control
        /// state.
        /// </summary>
        public void showAbout()
        {
            // Build the This About Box Form
            Form frmAbout = new Form();
            frmAbout.Size = new Size(AboutDlgWidth, AboutDlgHeight);
            frmAbout.StartPosition = FormStartPosition.CenterScreen;
            frmAbout.BackColor = AboutBackColor;
            frmAbout.Text = caption;
            frmAbout.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmAbout.MaximizeBox = false;
            frmAbout.MinimizeBox = false;

            // Four Buttons
            int rightSideStart = 230;
            // Buttons sit at a fixed x of 230 and are spaced 35 pixels apart vertically,
            // independent of AboutDlgWidth.
            Button btnDonate = new Button();
            btnDonate.Text = "&Donate";
            btnDonate.Location = new Point(rightSideStart, 95);
            Button btnCredits = new Button();
            btnCredits.Text = "&Credits";
            btnCredits.Location = new Point(rightSideStart, 130);
            Button btnUpdate = new Button();
            btnUpdate.Text = "&Update";
            btnUpdate.Location = new Point(rightSideStart, 165);
            Button btnEmail = new Button();
            btnEmail.Text = "&Email";
            btnEmail.Location = new Point(rightSideStart, 200);

            frmAbout.Controls.Add(btnDonate);
            btnDonate.Click += new System.EventHandler(btnDonate_Click);

            frmAbout.Controls.Add(btnCredits);
            btnCredits.Click += new System.EventHandler(btnCredits_Click);

            frmAbout.Controls.Add(btnUpdate);
            btnUpdate.Click += new System.EventHandler(btnCheckUpdate_Click);

            frmAbout.Controls.Add(btnEmail);
            btnEmail.Click += new System.EventHandler(btnEmail_Click);

            // Picture
            PictureBox picAbout = new PictureBox();
            picAbout.Cursor = Cursors.Hand;
            picAbout.SizeMode = PictureBoxSizeMode.AutoSize;
            picAbout.BorderStyle = PicBorderStyle;
            frmAbout.Controls.Add(picAbout);
            // The earlier AutoSize mode is replaced by Zoom here, so the final box stays 100 by
            // 100 and any image is scaled to fit it, keeping its aspect ratio.
            picAbout.Size = new Size(100, 100);
            picAbout.SizeMode = PictureBoxSizeMode.Zoom;
            picAbout.BackColor = PicBoxBackColor;
            try
            {
                // Any exception from the embedded resource falls through to the file at
                // devPicPath.
                picAbout.Image = global::SourceCodeLineCounter.Properties.Resources.me;
            }
            catch (Exception)
            {
                // File.Exists returns false for a null or missing path, so in that case the
                // picture box is left without an image.
                if (File.Exists(devPicPath))
                {
                    // The image reads from its stream for as long as it lives, so the stream stays open
                    MemoryStream picStream = new MemoryStream(File.ReadAllBytes(devPicPath));
                    picAbout.Image = Image.FromStream(picStream);
                }
            }

            // Link Label
            LinkLabel lnkAbout = new LinkLabel();
            lnkAbout.AutoSize = true;
            // The label's text is still empty at this point, so textLength is 0 and x works out to
            // half the form width minus 40, e.g. 160 for a 400-pixel-wide form.
            int textLength = lnkAbout.Text.Length;
            int theXLoc = ((frmAbout.Width - textLength) / 2) - 40;
            lnkAbout.Location = new Point(theXLoc, frmAbout.Bottom - 60);

            frmAbout.Controls.Add(lnkAbout);
            // A null aboutLink also passes this test and is assigned; an empty one leaves the
            // label with no text.
            if (aboutLink != String.Empty)
            {
                lnkAbout.Text = aboutLink;
            }
            lnkAbout.Click += new System.EventHandler(lnkAbout_Click);
            picAbout.Click += new System.EventHandler(picAbout_Click);
            frmAbout.Closed += new System.EventHandler(frmAbout_Closed);

            // ShowDialog blocks until the user closes the dialog. A form shown this way is not
            // disposed on close, which is why Dispose follows.
            frmAbout.ShowDialog();
            frmAbout.Dispose();
        }
        #endregion

        #region Event Handlers
        void btnEmail_Click(object sender, EventArgs e)
        {
            emailTheDev();
        }
        void btnCredits_Click(object sender, EventArgs e)
        {
            // The credits text comes from the embedded string resource.
            string Credits = global::SourceCodeLineCounter.Properties.Resources.credits;
            MessageBox.Show(Credits, "\"Solleno's Source Cpde Line Counter\" Credits");
        }
        private void btnCheckUpdate_Click(object sender, EventArgs e)
        {
            // Without this file there is nowhere to look for updates, so the else branch only
            // reports that.
            if (File.Exists(specFldrAppData + @"updateURL.txt"))
            {
                try
                {
                    string downloadLink = string.Empty;
                    using (StreamReader sRead =
                            new StreamReader(specFldrAppData + "updateURL.txt"))
                    {
                        // Only the first line is used as the URL of the version file.
                        downloadLink = sRead.ReadLine();
                    }
                    WebClient downloadIt = new WebClient();
                    // Downloads synchronously, blocking the UI, and overwrites any earlier
                    // temp.txt.
                    downloadIt.DownloadFile(downloadLink, specFldrAppData + "temp.txt");
                    string dlLinkToInstall = string.Empty;
                    string[] sArr;
                    string verStr;

                    // Disposes the WebClient only after this block ends, because the installer
                    // download further down reuses it.
                    using (downloadIt)
                    using (StreamReader sr = new StreamReader(specFldrAppData + "temp.txt"))
                    {
                        // Expects the first line as "label|version" and the second as
                        // "label|installer URL". A missing line or a missing pipe throws, and the
                        // catch below reports it.
                        sArr = sr.ReadLine().Split('|');
                        verStr = sArr[1].Trim();
                        sArr = sr.ReadLine().Split('|');
                        dlLinkToInstall = sArr[1].Trim();
                        Version currentVer, offeredVer;
                        // When both strings parse, Version order is numeric, so 1.2.10 is newer
                        // than 1.2.9. Otherwise the string comparison is used, under which "1.10"
                        // sorts before "1.9".
                        bool isNewer = Version.TryParse(Application.ProductVersion, out currentVer) &&
                            Version.TryParse(verStr, out offeredVer)
                            ? currentVer < offeredVer
                            : String.Compare(Application.ProductVersion, verStr) < 0;
                        if (isNewer)
                        {
                            string str = "There is an update available: version " + verStr +
                                ". Would you like to download it?";
                            if (DialogResult.Yes == MessageBox.Show(str, "Update Available", MessageBoxButtons.YesNo))
                            {
                                FolderBrowserDialog fbd = new FolderBrowserDialog();
                                fbd.ShowNewFolderButton = true;
                                if (fbd.ShowDialog() != DialogResult.OK)
                                {
                                    // Cancelling the folder picker ends the update silently. The
                                    // using blocks still dispose the reader and WebClient.
                                    return;
                                }
                                string savePath = fbd.SelectedPath;
                                // The installer keeps the file name from the end of its URL, e.g.
                                // a link ending in /setup.msi is saved as setup.msi in the chosen
                                // folder.
                                savePath = savePath + @"\" + Path.GetFileName(dlLinkToInstall);

                                str = @"""Solleno's Hangman"" is ready to download the newer program's installer to '";
                                str += savePath + @"'" + Environment.NewLine + Environment.NewLine;
                                str += "Proceed with download?";
                                if (DialogResult.Yes == MessageBox.Show(
                                    str, "Download Now?", MessageBoxButtons.YesNo))
                                {
                                    downloadIt.DownloadFile(dlLinkToInstall, savePath);
                                    // Only the file's existence is checked before the application
                                    // opens Explorer on the folder and exits.
                                    if (File.Exists(savePath))
                                    {
                                        str = "Download succeeded!  The program will now open the folder containing the ";
                                        str += "setup file for the newest version of \"Solleno's Hangman\", then will ";
                                        str += "exit, so that you can install the newest version.";
                                        MessageBox.Show(str);
                                        System.Diagnostics.Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(savePath) + "\"");
                                        Application.Exit();
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("You are using the most recent version: " +
                                Application.ProductVersion, "No update is currently available");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers failures reading the URL file, downloading, parsing temp.txt and
                    // saving the installer.
                    MessageBox.Show(ex.Message, "Failed to Retrieve Update; Try Again Later");
                }
            }
            else
            {
                string str = @"""Solleno's Hangman"" is currently missing the file that tells it where to ";
                str += "look for updates.";
                MessageBox.Show(str, "Failed to retrieve update info");
            }
        }
        void btnDonate_Click(object sender, EventArgs e)
        {
            string msg = "If you click the \"OK\" button below, you'll be taken to the developer's PayPal ";
            msg += "donate button, on the web.  Click the donate button on the webpage to be taken to a secure ";
            msg += "PayPal donation page that will allow you to safely donate an amount of money of your choosing. ";
            msg += "Your donation will help promote future software development, as well as refinements and ";
            msg += "additional features of existing Drarotra software.  Thank you!";
            msg += Environment.NewLine + Environment.NewLine;
            msg += "(Note: the website is occasionally, though rarely, down for a brief period; if you encounter this, ";
            msg += "please try back a few hours later.)";
            DialogResult result = MessageBox.Show(msg, "Donate", MessageBoxButtons.OKCancel);
            string url = string.Empty;
            string path = specFldrAppData + "donateURL.txt";
            if (result == DialogResult.OK)
            {
                if (File.Exists(path))
                {
                    using (StreamReader sRead = new StreamReader(path))
                    {
                        // Only the first line is used, trimmed of surrounding whitespace.
                        url = sRead.ReadLine().Trim();
                    }
                }
                else
                {
                    // Used only when donateURL.txt is absent from the AppData folder.
                    url = "http://donations.example/donate.htm";
                }
                System.Diagnostics.Process.Start(url);
            }
        }
        void lnkAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures, such as an unset or unopenable link, are shown in a message box
                // instead of propagating into the dialog.
                System.Diagnostics.Process.Start(aboutLink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in clsAbout.lnkAbout_Click()");
            }
        }
        void picAbout_Click(object sender, EventArgs e)
        {
            emailTheDev();
        }
        /// <summary>
        /// Subscribed in showAbout but performs no work, so closing the dialog has no side effect
        /// here.
        /// </summary>
        void frmAbout_Closed(object sender, EventArgs e)
        {
        }
        #endregion

        #region private methods
        /// <summary>
        /// Shared by the e-mail button and the picture click, so both behave identically.
        /// </summary>
        private void emailTheDev()
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo();
                info.RedirectStandardOutput = false;
                // UseShellExecute must be true so the mailto: string is handed to the system's
                // default mail handler instead of being started as an executable.
                info.UseShellExecute = true;
                if (isEmail(emailLink) == true)
                {
                    // The address and subject are concatenated as they are, with no URL encoding.
                    info.FileName = "mailto:" + emailLink +
                        "?subject=Regarding Solleno's Source Code Line Counter";
                    Process.Start(info);
                }
                else
                {
                    string msg = "Clicking the picture is intended to email the developer.  However, the assigned email address, ";
                    msg += "\"" + emailLink + "\", ";
                    msg += "doesn't appear to be valid.";
                    MessageBox.Show(msg, "Invalid Email Address");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception in clsAbout.picAbout_Click()");
            }
        }
        private bool isEmail(string sEmail)
        {
            // Returning false for null avoids Regex.IsMatch throwing ArgumentNullException, so an
            // unset address leads to the invalid-address message instead.
            if (sEmail != null)
            {
                return Regex.IsMatch(sEmail, MatchEmailPattern);
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
