namespace SourceCodeLineCounter
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblPatterns = new System.Windows.Forms.Label();
            this.txtPatterns = new System.Windows.Forms.TextBox();
            this.btnCount = new System.Windows.Forms.Button();
            this.lvResults = new System.Windows.Forms.ListView();
            this.colFile = new System.Windows.Forms.ColumnHeader();
            this.colLines = new System.Windows.Forms.ColumnHeader();
            this.colCodeLines = new System.Windows.Forms.ColumnHeader();
            this.lblTotals = new System.Windows.Forms.Label();
            this.btnAbout = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(12, 15);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Text = "Folder:";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(100, 12);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(360, 20);
            this.txtFolder.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(470, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblPatterns
            // 
            this.lblPatterns.AutoSize = true;
            this.lblPatterns.Location = new System.Drawing.Point(12, 45);
            this.lblPatterns.Name = "lblPatterns";
            this.lblPatterns.Text = "File patterns:";
            // 
            // txtPatterns
            // 
            this.txtPatterns.Location = new System.Drawing.Point(100, 42);
            this.txtPatterns.Name = "txtPatterns";
            this.txtPatterns.Size = new System.Drawing.Size(360, 20);
            this.txtPatterns.TabIndex = 2;
            this.txtPatterns.Text = "*.cs";
            // 
            // btnCount
            // 
            this.btnCount.Location = new System.Drawing.Point(470, 40);
            this.btnCount.Name = "btnCount";
            this.btnCount.Size = new System.Drawing.Size(75, 23);
            this.btnCount.TabIndex = 3;
            this.btnCount.Text = "&Count";
            this.btnCount.Click += new System.EventHandler(this.btnCount_Click);
            // 
            // lvResults
            // 
            this.lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFile,
            this.colLines,
            this.colCodeLines});
            this.lvResults.FullRowSelect = true;
            this.lvResults.Location = new System.Drawing.Point(12, 75);
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(533, 260);
            this.lvResults.TabIndex = 4;
            this.lvResults.View = System.Windows.Forms.View.Details;
            // 
            // colFile
            // 
            this.colFile.Text = "File";
            this.colFile.Width = 340;
            // 
            // colLines
            // 
            this.colLines.Text = "Lines";
            this.colLines.Width = 80;
            // 
            // colCodeLines
            // 
            this.colCodeLines.Text = "Code lines";
            this.colCodeLines.Width = 90;
            // 
            // lblTotals
            // 
            this.lblTotals.AutoSize = true;
            this.lblTotals.Location = new System.Drawing.Point(12, 350);
            this.lblTotals.Name = "lblTotals";
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(470, 345);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(75, 23);
            this.btnAbout.TabIndex = 5;
            this.btnAbout.Text = "&About";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(557, 380);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblPatterns);
            this.Controls.Add(this.txtPatterns);
            this.Controls.Add(this.btnCount);
            this.Controls.Add(this.lvResults);
            this.Controls.Add(this.lblTotals);
            this.Controls.Add(this.btnAbout);
            this.Name = "Form1";
            this.Text = "Source Code Line Counter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblPatterns;
        private System.Windows.Forms.TextBox txtPatterns;
        private System.Windows.Forms.Button btnCount;
        private System.Windows.Forms.ListView lvResults;
        private System.Windows.Forms.ColumnHeader colFile;
        private System.Windows.Forms.ColumnHeader colLines;
        private System.Windows.Forms.ColumnHeader colCodeLines;
        private System.Windows.Forms.Label lblTotals;
        private System.Windows.Forms.Button btnAbout;
    }
}
