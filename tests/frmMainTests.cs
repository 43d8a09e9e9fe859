/*
 * xUnit tests that drive the name cleaner through its form, then check the names left on disk and
 * the status text. xUnit builds a new instance for each test and disposes it afterwards, so every
 * test gets its own shown form and an empty temporary folder, which is deleted with everything in
 * it. Tests create files with Write, tick items and options through Launch, which clicks the
 * launch button last, and compare ordinally sorted names.
 */
namespace Tuned.FileManager.NameCleaner.Tests {
    
    
    /// <summary>
    /// Drives the real form as a user does: a folder in the text box, ticked items, then Launch.
    /// </summary>
    public class frmMainTests : System.IDisposable {
        
        // The underscore shows that the chosen folder itself is never renamed.
        private readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "name_cleaner_" + System.Guid.NewGuid().ToString("N"));
        
        private readonly frmMain form = new frmMain();
        
        public frmMainTests() {
            System.IO.Directory.CreateDirectory(this.folder);
            // Showing the form lets its controls paint, which the status-strip Paint handler in
            // the first test depends on.
            this.form.Show();
        }
        
        public void Dispose() {
            this.form.Dispose();
            System.IO.Directory.Delete(this.folder, true);
        }
        
        private T Find<T>(string name) where T : System.Windows.Forms.Control {
            // Searches nested containers too; a missing name throws on [0], and a control of
            // another type throws on the cast.
            return (T)(this.form.Controls.Find(name, true)[0]);
        }
        
        private string Status() {
            return this.Find<System.Windows.Forms.StatusStrip>("statusStrip").Items["lblStatus"].Text;
        }
        
        private void Write(string name, string text = "") {
            // Creates parent folders for nested names such as "a_b_dir/x.txt"; for a top-level
            // name the parent is the test folder itself.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.Combine(this.folder, name)));
            System.IO.File.WriteAllText(System.IO.Path.Combine(this.folder, name), text);
        }
        
        private string[] Names(string path) {
            string[] names = System.Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), System.IO.Path.GetFileName);
            // Ordinal order puts a space (0x20) before '.' (0x2E) and '_' (0x5F), so "a b dir"
            // sorts before "a b.txt", and "a_b.txt" sorts before "a_b_dir".
            System.Array.Sort(names, System.StringComparer.Ordinal);
            return names;
        }
        
        /// <summary>
        /// List items are ticked by index and options by checkbox name; the folder is set just
        /// before the click.
        /// </summary>
        private void Launch(string path, int[] types, int[] converters, params string[] options) {
            foreach (int i in types) {
                this.Find<System.Windows.Forms.CheckedListBox>("chkTypes").SetItemChecked(i, true);
            }
            foreach (int i in converters) {
                this.Find<System.Windows.Forms.CheckedListBox>("chkConverters").SetItemChecked(i, true);
            }
            foreach (string option in options) {
                this.Find<System.Windows.Forms.CheckBox>(option).Checked = true;
            }
            this.Find<System.Windows.Forms.TextBox>("txtFolder").Text = path;
            this.Find<System.Windows.Forms.Button>("btnLaunch").PerformClick();
        }
        
        [Xunit.Fact]
        public void LaunchRenamesFilesOfTickedTypesWithTickedConvertersInOrder() {
            this.Write("my__holiday.notes.txt");
            this.Write("big_file.zip");
            this.Write("keep_me.pdf");
            // What the status strip shows while Launch runs.
            System.Collections.Generic.List<string> painted = new System.Collections.Generic.List<string>();
            this.Find<System.Windows.Forms.StatusStrip>("statusStrip").Paint += (sender, e) => painted.Add(this.Status());
            // Text and Zip; '__' > '_', '_' > ' ', '.' > ' '.
            this.Launch(this.folder, new int[] { 4, 1 }, new int[] { 3, 4, 5 });
            // painted gathers the status at each repaint, so the busy text is caught even though
            // Ready... is shown at the end.
            Xunit.Assert.Contains("Processing...", painted);
            Xunit.Assert.Equal(new string[] { "big file.zip", "keep_me.pdf", "my holiday notes.txt" }, this.Names(this.folder));
            Xunit.Assert.Equal("Ready...", this.Status());
        }
        
        [Xunit.Fact]
        public void LaunchWithAllFilesBesideZipRenamesEachFileOnce() {
            this.Write("a-b.zip");
            // "*.*" and "*.zip"; '-' > ' - ' would give "a  -  b" if applied twice.
            this.Launch(this.folder, new int[] { 0, 1 }, new int[] { 1 });
            Xunit.Assert.Equal(new string[] { "a - b.zip" }, this.Names(this.folder));
        }
        
        [Xunit.Fact]
        public void LaunchLeavesFileAloneWhenItsNewNameIsTaken() {
            this.Write("a_b.txt", "underscore");
            this.Write("a b.txt", "space");
            this.Write("a_b_dir/x.txt");
            this.Write("a b dir/x.txt");
            this.Launch(this.folder, new int[] { 4 }, new int[] { 4 }, "chkIncludeSubFolders");
            // Both renames are skipped: "a_b.txt" would become the existing "a b.txt", and
            // "a_b_dir" would become the existing "a b dir".
            Xunit.Assert.Equal(new string[] { "a b dir", "a b.txt", "a_b.txt", "a_b_dir" }, this.Names(this.folder));
            Xunit.Assert.Equal("underscore", System.IO.File.ReadAllText(System.IO.Path.Combine(this.folder, "a_b.txt")));
            Xunit.Assert.Equal("Ready...", this.Status());
        }
        
        [Xunit.Fact]
        public void LaunchWithIncludeFoldersRenamesSubfoldersAndTheirFiles() {
            this.Write("sub_dir/deep_dir/inner_file.txt");
            // Renames run innermost first: inner_file.txt, then deep_dir, then sub_dir.
            this.Launch(this.folder, new int[] { 4 }, new int[] { 4 }, "chkIncludeSubFolders");
            Xunit.Assert.Equal(new string[] { "sub dir" }, this.Names(this.folder));
            Xunit.Assert.Equal(new string[] { "inner file.txt" }, this.Names(System.IO.Path.Combine(this.folder, "sub dir", "deep dir")));
        }
        
        [Xunit.Fact]
        public void LaunchAppliesExtraOptionsAfterConverters() {
            this.Write("MyHolidayNotes.txt");
            this.Write("BIG_FILE.zip");
            // Trace: "MyHolidayNotes" is split, lowercased and capitalised to "My Holiday Notes".
            // "BIG_FILE" becomes "BIG FILE" and gets no split, since no lowercase letter comes
            // before a capital. It then becomes "big file" and finally "Big File".
            this.Launch(this.folder, new int[] { 0 }, new int[] { 4 }, "chkCapitaliseFirstWord", "chkLowercase", "chkSeparateWords");
            Xunit.Assert.Equal(new string[] { "Big File.zip", "My Holiday Notes.txt" }, this.Names(this.folder));
        }
        
        [Xunit.Fact]
        public void LaunchOnMissingFolderChangesNothing() {
            this.Write("a_b.txt");
            // The path lies inside the test folder but does not exist; the existing a_b.txt must
            // keep its name, and the status must still return to Ready...
            this.Launch(System.IO.Path.Combine(this.folder, "missing"), new int[] { 0 }, new int[] { 4 });
            Xunit.Assert.Equal(new string[] { "a_b.txt" }, this.Names(this.folder));
            Xunit.Assert.Equal("Ready...", this.Status());
        }
        
        [Xunit.Fact]
        public void SelectAllLinksTickEveryItemOfTheirBox() {
            // OnClick is protected, so reflection calls it to raise each link's Click as a user
            // click would.
            System.Reflection.MethodInfo onClick = typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (string link in new string[] { "lnkAllTypes", "lnkAllConverters", "lnkAllOptions" }) {
                onClick.Invoke(this.Find<System.Windows.Forms.LinkLabel>(link), new object[] { System.EventArgs.Empty });
            }
            Xunit.Assert.Equal(7, this.Find<System.Windows.Forms.CheckedListBox>("chkTypes").CheckedItems.Count);
            Xunit.Assert.Equal(7, this.Find<System.Windows.Forms.CheckedListBox>("chkConverters").CheckedItems.Count);
            foreach (string option in new string[] { "chkCapitaliseFirstWord", "chkLowercase", "chkSeparateWords", "chkIncludeSubFolders" }) {
                Xunit.Assert.True(this.Find<System.Windows.Forms.CheckBox>(option).Checked, option);
            }
        }
    }
}
