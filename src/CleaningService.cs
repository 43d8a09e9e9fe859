/*
 * Renames files, and optionally subfolders, beneath a folder by passing each name through one
 * chain of text changes. CleanFolders cleans the folder's own files through CleanFiles first. When
 * subfolders are included, it then recurses depth-first and renames each subfolder after its
 * contents, while the starting folder keeps its name. CleanName builds every new name, and Rename
 * moves the item within its own parent, so files and folders follow the same rules.
 */
namespace Tuned.FileManager.NameCleaner {
    
    
    public static class CleaningService {
        
        /// <summary>
        /// Patterns are matched in this folder only. The extension after the last dot is kept
        /// aside, so "my__holiday.notes.txt" cleans "my__holiday.notes" and then reattaches ".txt".
        /// </summary>
        public static void CleanFiles(string folder, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> converters, System.Collections.Generic.List<string> types, bool capitaliseFirstWord, bool lowercase, bool separateWords) {
            // Overlapping patterns such as "*.*" and "*.zip" find a file twice; it is renamed once.
            System.Collections.Generic.HashSet<string> files = new System.Collections.Generic.HashSet<string>();
            foreach (string type in types) {
                files.UnionWith(System.IO.Directory.GetFiles(folder, type));
            }
            foreach (string file in files) {
                CleaningService.Rename(file, CleaningService.CleanName(System.IO.Path.GetFileNameWithoutExtension(file), converters, capitaliseFirstWord, lowercase, separateWords) + System.IO.Path.GetExtension(file));
            }
        }
        
        public static void CleanFolders(string folder, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> converters, System.Collections.Generic.List<string> types, bool includeSubFolders, bool capitaliseFirstWord, bool lowercase, bool separateWords) {
            CleaningService.CleanFiles(folder, converters, types, capitaliseFirstWord, lowercase, separateWords);
            if (includeSubFolders) {
                foreach (string subFolder in System.IO.Directory.GetDirectories(folder)) {
                    // The contents go first, so their paths still hold when the subfolder is renamed.
                    CleaningService.CleanFolders(subFolder, converters, types, includeSubFolders, capitaliseFirstWord, lowercase, separateWords);
                    CleaningService.Rename(subFolder, CleaningService.CleanName(System.IO.Path.GetFileName(subFolder), converters, capitaliseFirstWord, lowercase, separateWords));
                }
            }
        }
        
        /// <summary>
        /// Converters run in list order, each on the previous result, so order matters: with "__"
        /// to "_" before "_" to " ", "my__holiday" gives "my holiday", while the reverse order
        /// gives "my  holiday".
        /// </summary>
        private static string CleanName(string name, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> converters, bool capitaliseFirstWord, bool lowercase, bool separateWords) {
            foreach (System.Collections.Generic.KeyValuePair<string, string> converter in converters) {
                name = name.Replace(converter.Key, converter.Value);
            }
            if (separateWords) {
                // Inserts a space wherever a lowercase letter is followed by an uppercase one, so
                // "MyHolidayNotes" becomes "My Holiday Notes"; this must run before lowercasing,
                // which would leave no capitals to find.
                name = System.Text.RegularExpressions.Regex.Replace(name, "(?<=\\p{Ll})(?=\\p{Lu})", " ");
            }
            if (lowercase) {
                name = name.ToLower();
            }
            if (capitaliseFirstWord) {
                // Uppercases the first character and each character after a space, so "big file"
                // becomes "Big File".
                name = System.Text.RegularExpressions.Regex.Replace(name, "(?<=^| ).", m => m.Value.ToUpper());
            }
            return name;
        }
        
        private static void Rename(string path, string name) {
            // The target keeps the item in its current parent, and Directory.Move is used for
            // files as well as folders.
            string target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), name);
            // An unchanged name, or one already taken by a file or folder, leaves the item as it is.
            if (target != path && !System.IO.File.Exists(target) && !System.IO.Directory.Exists(target)) {
                System.IO.Directory.Move(path, target);
            }
        }
    }
}
