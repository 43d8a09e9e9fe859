/*
 * Collects a folder, the checked file types, the checked text replacements and the naming options,
 * then hands them to CleaningService when Launch is clicked. File types and replacement pairs are
 * not stored separately: GetTypes and GetConverters parse them back out of the display text of the
 * checked list items, so changing that text changes what is passed on. The three "Select all"
 * links share one handler, which tells them apart by control name. Launch chooses between
 * CleanFolders and CleanFiles depending on whether folders are to be included.
 */
namespace Tuned.FileManager.NameCleaner {
    
    
    public class frmMain : System.Windows.Forms.Form {
        
        private System.ComponentModel.IContainer components;
        
        internal System.Windows.Forms.TextBox txtFolder;
        
        internal System.Windows.Forms.ToolTip ToolTip;
        
        internal System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog;
        
        internal System.Windows.Forms.CheckedListBox chkTypes;
        
        internal System.Windows.Forms.Button btnLaunch;
        
        private System.Windows.Forms.LinkLabel lnkBrowse;
        
        private System.Windows.Forms.Label lblFolder;
        
        private System.Windows.Forms.CheckedListBox chkConverters;
        
        private System.Windows.Forms.GroupBox grpOptions;
        
        private System.Windows.Forms.GroupBox grpTypes;
        
        private System.Windows.Forms.LinkLabel lnkAllTypes;
        
        private System.Windows.Forms.LinkLabel lnkAllConverters;
        
        private System.Windows.Forms.LinkLabel lnkAllOptions;
        
        private System.Windows.Forms.GroupBox grpConverters;
        
        private System.Windows.Forms.StatusStrip statusStrip;
        
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        
        private System.Windows.Forms.CheckBox chkIncludeSubFolders;
        
        private System.Windows.Forms.CheckBox chkSeparateWords;
        
        private System.Windows.Forms.CheckBox chkLowercase;
        
        private System.Windows.Forms.CheckBox chkCapitaliseFirstWord;
        
        /// <summary>
        /// The components container owns the ToolTip, so disposing it here releases that tooltip
        /// with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds and lays out the controls and wires the Launch button and the Browse link; the
        /// "Select all" links are wired afterwards in the constructor instead.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.FolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.chkTypes = new System.Windows.Forms.CheckedListBox();
            this.btnLaunch = new System.Windows.Forms.Button();
            this.lnkBrowse = new System.Windows.Forms.LinkLabel();
            this.lblFolder = new System.Windows.Forms.Label();
            this.chkConverters = new System.Windows.Forms.CheckedListBox();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkIncludeSubFolders = new System.Windows.Forms.CheckBox();
            this.chkSeparateWords = new System.Windows.Forms.CheckBox();
            this.chkLowercase = new System.Windows.Forms.CheckBox();
            this.chkCapitaliseFirstWord = new System.Windows.Forms.CheckBox();
            this.lnkAllOptions = new System.Windows.Forms.LinkLabel();
            this.grpTypes = new System.Windows.Forms.GroupBox();
            this.lnkAllTypes = new System.Windows.Forms.LinkLabel();
            this.lnkAllConverters = new System.Windows.Forms.LinkLabel();
            this.grpConverters = new System.Windows.Forms.GroupBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.grpOptions.SuspendLayout();
            this.grpTypes.SuspendLayout();
            this.grpConverters.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // txtFolder
            this.txtFolder.Location = new System.Drawing.Point(94, 12);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(205, 20);
            this.txtFolder.TabIndex = 14;
            this.txtFolder.Text = "Folder Location";
            // ToolTip
            this.ToolTip.IsBalloon = true;
            this.ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.ToolTip.ToolTipTitle = "Help";
            // FolderBrowserDialog
            this.FolderBrowserDialog.ShowNewFolderButton = false;
            // chkTypes
            this.chkTypes.FormattingEnabled = true;
            this.chkTypes.Items.AddRange(new object[] {
                "All Files (*.*)",
                "Zip File (*.zip)",
                "Rar Archive (*.rar)",
                "Acrobat PDF (*.pdf)",
                "Text File (*.txt)",
                "7zip Archive (*.7z)",
                "Bzip Archive (*.bz)"});
            this.chkTypes.Location = new System.Drawing.Point(6, 27);
            this.chkTypes.Name = "chkTypes";
            this.chkTypes.Size = new System.Drawing.Size(149, 94);
            this.chkTypes.TabIndex = 21;
            // btnLaunch
            this.btnLaunch.Location = new System.Drawing.Point(492, 199);
            this.btnLaunch.Name = "btnLaunch";
            this.btnLaunch.Size = new System.Drawing.Size(75, 23);
            this.btnLaunch.TabIndex = 18;
            this.btnLaunch.Text = "&Launch";
            this.btnLaunch.UseVisualStyleBackColor = true;
            this.btnLaunch.Click += new System.EventHandler(this.Launch);
            // lnkBrowse
            this.lnkBrowse.AutoSize = true;
            this.lnkBrowse.Location = new System.Drawing.Point(302, 15);
            this.lnkBrowse.Name = "lnkBrowse";
            this.lnkBrowse.Size = new System.Drawing.Size(42, 13);
            this.lnkBrowse.TabIndex = 22;
            this.lnkBrowse.TabStop = true;
            this.lnkBrowse.Text = "B&rowse";
            this.lnkBrowse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SelectFolder);
            // lblFolder
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(13, 15);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(75, 13);
            this.lblFolder.TabIndex = 23;
            this.lblFolder.Text = "Select a folder";
            // chkConverters
            this.chkConverters.FormattingEnabled = true;
            this.chkConverters.Items.AddRange(new object[] {
                "\'_20\' > \' \'",
                "\'-\' > \' - \'",
                "\'_-_\' > \' - \'",
                "\'__\' > \'_\'",
                "\'_\' > \' \'",
                "\'.\' > \' \'",
                "\'  \' > \' \'"});
            this.chkConverters.Location = new System.Drawing.Point(6, 27);
            this.chkConverters.Name = "chkConverters";
            this.chkConverters.Size = new System.Drawing.Size(166, 94);
            this.chkConverters.TabIndex = 24;
            // grpOptions
            this.grpOptions.Controls.Add(this.chkIncludeSubFolders);
            this.grpOptions.Controls.Add(this.chkSeparateWords);
            this.grpOptions.Controls.Add(this.chkLowercase);
            this.grpOptions.Controls.Add(this.chkCapitaliseFirstWord);
            this.grpOptions.Controls.Add(this.lnkAllOptions);
            this.grpOptions.Location = new System.Drawing.Point(365, 47);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(202, 146);
            this.grpOptions.TabIndex = 27;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "&Extra Option(s)";
            // chkIncludeSubFolders
            this.chkIncludeSubFolders.AutoSize = true;
            this.chkIncludeSubFolders.Location = new System.Drawing.Point(6, 96);
            this.chkIncludeSubFolders.Name = "chkIncludeSubFolders";
            this.chkIncludeSubFolders.Size = new System.Drawing.Size(95, 17);
            this.chkIncludeSubFolders.TabIndex = 35;
            this.chkIncludeSubFolders.Text = "Include folders";
            this.chkIncludeSubFolders.UseVisualStyleBackColor = true;
            // chkSeparateWords
            this.chkSeparateWords.AutoSize = true;
            this.chkSeparateWords.Location = new System.Drawing.Point(6, 73);
            this.chkSeparateWords.Name = "chkSeparateWords";
            this.chkSeparateWords.Size = new System.Drawing.Size(177, 17);
            this.chkSeparateWords.TabIndex = 34;
            this.chkSeparateWords.Text = "Separate words at capital letters";
            this.chkSeparateWords.UseVisualStyleBackColor = true;
            // chkLowercase
            this.chkLowercase.AutoSize = true;
            this.chkLowercase.Location = new System.Drawing.Point(6, 50);
            this.chkLowercase.Name = "chkLowercase";
            this.chkLowercase.Size = new System.Drawing.Size(112, 17);
            this.chkLowercase.TabIndex = 33;
            this.chkLowercase.Text = "Lowercase names";
            this.chkLowercase.UseVisualStyleBackColor = true;
            // chkCapitaliseFirstWord
            this.chkCapitaliseFirstWord.AutoSize = true;
            this.chkCapitaliseFirstWord.Location = new System.Drawing.Point(6, 27);
            this.chkCapitaliseFirstWord.Name = "chkCapitaliseFirstWord";
            this.chkCapitaliseFirstWord.Size = new System.Drawing.Size(183, 17);
            this.chkCapitaliseFirstWord.TabIndex = 32;
            this.chkCapitaliseFirstWord.Text = "Capitalise first letter of every word";
            this.chkCapitaliseFirstWord.UseVisualStyleBackColor = true;
            // lnkAllOptions
            this.lnkAllOptions.AutoSize = true;
            this.lnkAllOptions.Location = new System.Drawing.Point(146, 125);
            this.lnkAllOptions.Name = "lnkAllOptions";
            this.lnkAllOptions.Size = new System.Drawing.Size(50, 13);
            this.lnkAllOptions.TabIndex = 31;
            this.lnkAllOptions.TabStop = true;
            this.lnkAllOptions.Text = "Select all";
            // grpTypes
            this.grpTypes.Controls.Add(this.chkTypes);
            this.grpTypes.Controls.Add(this.lnkAllTypes);
            this.grpTypes.Location = new System.Drawing.Point(12, 47);
            this.grpTypes.Name = "grpTypes";
            this.grpTypes.Size = new System.Drawing.Size(161, 146);
            this.grpTypes.TabIndex = 28;
            this.grpTypes.TabStop = false;
            this.grpTypes.Text = "File &Type(s)";
            // lnkAllTypes
            this.lnkAllTypes.AutoSize = true;
            this.lnkAllTypes.Location = new System.Drawing.Point(105, 124);
            this.lnkAllTypes.Name = "lnkAllTypes";
            this.lnkAllTypes.Size = new System.Drawing.Size(50, 13);
            this.lnkAllTypes.TabIndex = 30;
            this.lnkAllTypes.TabStop = true;
            this.lnkAllTypes.Text = "Select all";
            // lnkAllConverters
            this.lnkAllConverters.AutoSize = true;
            this.lnkAllConverters.Location = new System.Drawing.Point(124, 125);
            this.lnkAllConverters.Name = "lnkAllConverters";
            this.lnkAllConverters.Size = new System.Drawing.Size(50, 13);
            this.lnkAllConverters.TabIndex = 29;
            this.lnkAllConverters.TabStop = true;
            this.lnkAllConverters.Text = "Select all";
            // grpConverters
            this.grpConverters.Controls.Add(this.chkConverters);
            this.grpConverters.Controls.Add(this.lnkAllConverters);
            this.grpConverters.Location = new System.Drawing.Point(179, 47);
            this.grpConverters.Name = "grpConverters";
            this.grpConverters.Size = new System.Drawing.Size(180, 146);
            this.grpConverters.TabIndex = 30;
            this.grpConverters.TabStop = false;
            this.grpConverters.Text = "&Converter(s)";
            // statusStrip
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.lblStatus});
            this.statusStrip.Location = new System.Drawing.Point(0, 236);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(579, 22);
            this.statusStrip.TabIndex = 31;
            this.statusStrip.Text = "statusStrip1";
            // lblStatus
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(48, 17);
            this.lblStatus.Text = "Ready...";
            // frmMain
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 258);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.grpConverters);
            this.Controls.Add(this.grpTypes);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.lnkBrowse);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnLaunch);
            this.Name = "frmMain";
            this.Text = "Name Cleaner";
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpTypes.ResumeLayout(false);
            this.grpTypes.PerformLayout();
            this.grpConverters.ResumeLayout(false);
            this.grpConverters.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        public frmMain() {
            
            //This call is required by the form designer.
            this.InitializeComponent();
            
            //Add any constructor code after InitializeComponent call
            this.lnkAllTypes.Click += new System.EventHandler(this.SelectAll);
            this.lnkAllConverters.Click += new System.EventHandler(this.SelectAll);
            this.lnkAllOptions.Click += new System.EventHandler(this.SelectAll);
        }
        
        /// <summary>
        /// Only ever sets items to checked; clicking a link again never unchecks anything.
        /// </summary>
        private void SelectAll(object sender, System.EventArgs e) {
            // Dispatch is by the Name string set in InitializeComponent, so renaming a link makes
            // its click fall through the switch and do nothing.
            switch (((System.Windows.Forms.LinkLabel)sender).Name) {
                case "lnkAllTypes":
                    this.CheckAll(this.chkTypes);
                    break;
                case "lnkAllConverters":
                    this.CheckAll(this.chkConverters);
                    break;
                case "lnkAllOptions":
                    this.chkCapitaliseFirstWord.Checked = true;
                    this.chkIncludeSubFolders.Checked = true;
                    this.chkLowercase.Checked = true;
                    this.chkSeparateWords.Checked = true;
                    break;
            }
        }
        
        /// <summary>
        /// If the dialog is cancelled the folder text box keeps whatever it held before.
        /// </summary>
        private void SelectFolder(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            if (this.FolderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.txtFolder.Text = this.FolderBrowserDialog.SelectedPath;
            }
        }
        
        /// <summary>
        /// When the folder text does not name an existing directory nothing happens and no message
        /// is shown, so the status stays "Ready...".
        /// </summary>
        private void Launch(object sender, System.EventArgs e) {
            if (System.IO.Directory.Exists(this.txtFolder.Text)) {
                this.lblStatus.Text = "Processing...";
                // The cleaning below holds the UI thread, so the status is painted now.
                System.Windows.Forms.Application.DoEvents();
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> converters = this.GetConverters(this.chkConverters);
                System.Collections.Generic.List<string> types = this.GetTypes(this.chkTypes);
                if (this.chkIncludeSubFolders.Checked) {
                    // The subfolder flag is passed on even though it is always true on this
                    // branch.
                    CleaningService.CleanFolders(this.txtFolder.Text, converters, types, this.chkIncludeSubFolders.Checked, this.chkCapitaliseFirstWord.Checked, this.chkLowercase.Checked, this.chkSeparateWords.Checked);
                }
                else {
                    CleaningService.CleanFiles(this.txtFolder.Text, converters, types, this.chkCapitaliseFirstWord.Checked, this.chkLowercase.Checked, this.chkSeparateWords.Checked);
                }
                // Set only after the cleaning call returns, so an exception from it leaves the
                // status showing "Processing...".
                this.lblStatus.Text = "Ready...";
            }
        }
        
        private void CheckAll(System.Windows.Forms.CheckedListBox listBox) {
            for (int i = 0; i < listBox.Items.Count; i++) {
                listBox.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// The pattern takes the "*." plus the extension from each checked item, e.g. "Zip File
        /// (*.zip)" yields "*.zip"; for "All Files (*.*)" the \w+ branch cannot match "*", so the
        /// single-character branch yields "*.*". Items without such a pattern are skipped.
        /// </summary>
        private System.Collections.Generic.List<string> GetTypes(System.Windows.Forms.CheckedListBox chkTypes) {
            System.Collections.Generic.List<string> typeList = new System.Collections.Generic.List<string>();
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("(\\*\\.)(\\w+|.)");
            foreach (object obj in chkTypes.CheckedItems) {
                System.Text.RegularExpressions.Match m = reg.Match(obj.ToString());
                if (m.Success) {
                    typeList.Add(m.Value);
                }
            }
            return typeList;
        }
        
        /// <summary>
        /// Each checked item such as "'-' &gt; ' - '" is split on " &gt; " into "'-'" and "' - '",
        /// and the surrounding single quotes are then trimmed, giving the pair ("-", " - "). The
        /// quotes keep leading and trailing spaces inside each field from being lost, and the
        /// result follows the list box's order.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> GetConverters(System.Windows.Forms.CheckedListBox chkConverters) {
            System.IO.StringReader sr;
            Microsoft.VisualBasic.FileIO.TextFieldParser parser;
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> converterList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            foreach (object obj in chkConverters.CheckedItems) {
                sr = new System.IO.StringReader(obj.ToString());
                parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(sr);
                parser.SetDelimiters(new string[] {
                            " > "});
                parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                string[] toConvert = parser.ReadFields();
                // Assumes every item splits into at least two fields; item text without " > "
                // would make toConvert[1] throw.
                converterList.Add(new System.Collections.Generic.KeyValuePair<string, string>(toConvert[0].Trim('\''), toConvert[1].Trim('\'')));
            }
            return converterList;
        }
    }
}
