/*
 * Maps every file location the app needs onto one root folder, which the constructor resolves to a
 * full path and creates. SetUserFolder picks the signed-in user's subfolder, and from then on the
 * user folder and every folder under it resolve inside that subfolder. WipeAllFolderNames clears
 * the choice, so they fall back to the root. The folder and path methods only build names and
 * create nothing; SaveStreamToDisk, SetUserFolder and CreateFolder do create folders. The file
 * helpers pass their names straight to System.IO, so relative names resolve against the process's
 * working folder, not against the root.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Lanvoza.Core
{
    /// <summary>
    /// IFileManager over one data folder (the DataFolder setting): the system database and
    /// trace file at its root, and one folder per signed-in user ("school_userID") holding that
    /// user's database and downloaded files. The ...Folder() names end without the delimiter,
    /// the ...Path() names with it.
    /// </summary>
    public class FileManager : IFileManager
    {
        /// <summary>
        /// Full path of the data folder, fixed at construction; the cache, temp, trace and database
        /// checks all hang off it.
        /// </summary>
        private readonly string _root;
        /// <summary>
        /// Null until SetUserFolder; UserFolder then returns it in place of the root.
        /// </summary>
        private string _userFolder;

        // An empty dataFolder means the local application data folder's "Lanvoza".
        public FileManager(string dataFolder)
        {
            if (string.IsNullOrEmpty(dataFolder))
                dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lanvoza");
            // GetFullPath fixes a relative setting against the current working folder once, so
            // later changes to that folder don't move the data.
            _root = Path.GetFullPath(dataFolder);
            // Also creates any missing parent folders, and does nothing if the folder already
            // exists.
            Directory.CreateDirectory(_root);
        }

        #region Files

        public void Trace(string str)
        {
            // Each line is stamped with local time and ends with the platform newline; the file is
            // created on first use.
            File.AppendAllText(Path.Combine(_root, "trace.log"), string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, str, EOL()));
        }

        public void WipeAllFolderNames() { _userFolder = null; }
        public bool FolderExists(string folderName) { return Directory.Exists(folderName); }
        public bool FileExists(string fileName) { return File.Exists(fileName); }
        public void DeleteFile(string fileName) { File.Delete(fileName); }
        /// <summary>
        /// Passing true lets the copy overwrite an existing destination.
        /// </summary>
        public void CopyFile(string source, string destination) { File.Copy(source, destination, true); }
        public byte[] DocumentContents(string filename) { return File.ReadAllBytes(filename); }

        public bool DatabaseExists(string schoolIdentifier, int userID)
        {
            string name = UserFolderName(schoolIdentifier, userID);
            // For "lv" and 42 this checks <root>/lv_42/lv_42.db, inside the same folder that
            // SetUserFolder builds.
            return File.Exists(Path.Combine(_root, name, name + ".db"));
        }

        public void RenameFile(string source, string destination)
        {
            // File.Move fails if the destination exists, so that file is removed first;
            // File.Delete does nothing when the file is missing.
            File.Delete(destination);
            File.Move(source, destination);
        }

        public bool CreateFolder(string folderName)
        {
            Directory.CreateDirectory(folderName);
            // Always true, because a failure throws instead.
            return true;
        }

        // Creates the user's folder; the database that Login opens is named like it.
        public void SetUserFolder(string schoolIdentifier, int userID)
        {
            _userFolder = Path.Combine(_root, UserFolderName(schoolIdentifier, userID));
            Directory.CreateDirectory(_userFolder);
        }

        private static string UserFolderName(string schoolIdentifier, int userID)
        {
            return string.Format("{0}_{1}", schoolIdentifier, userID);
        }

        // Writes the stream to filePath, creating its folder.
        public async Task SaveStreamToDisk(string filePath, Stream stream)
        {
            // Parent folders are made first so a download can target a folder that does not exist
            // yet; File.Create then replaces any file already there.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            using (FileStream file = File.Create(filePath))
            {
                // ConfigureAwait(false) lets the copy resume on any thread instead of the caller's
                // context.
                await stream.CopyToAsync(file).ConfigureAwait(false);
            }
        }

        public string ToPath(string path)
        {
            // Both kinds of slash become the local separator, so "Doodles/a.png" and
            // "Doodles\a.png" name the same file on any platform.
            return path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        public string DirectoryDelimiter() { return Path.DirectorySeparatorChar.ToString(); }
        public string EOL() { return Environment.NewLine; }

        #endregion

        #region Folders

        public string DocumentsFolder() { return _root; }
        public string CacheFolder() { return Path.Combine(_root, "Cache"); }
        public string TempFolder() { return Path.Combine(_root, "Temp"); }
        // The data folder itself until a user folder is set.
        public string UserFolder() { return _userFolder ?? _root; }
        /// <summary>
        /// Every per-user folder below builds on UserFolder, so before SetUserFolder these folders
        /// sit directly under the root.
        /// </summary>
        public string UserCacheFolder() { return Path.Combine(UserFolder(), "Cache"); }
        public string DailyContentFolder() { return Path.Combine(UserFolder(), "DailyContent"); }
        public string DoodleFolder() { return Path.Combine(UserFolder(), "Doodles"); }
        public string InfoFolder() { return Path.Combine(UserFolder(), "Info"); }
        public string HelpFolder() { return Path.Combine(UserFolder(), "Help"); }
        public string ContractsFolder() { return Path.Combine(UserFolder(), "Contracts"); }
        public string ContractTemplatesFolder() { return Path.Combine(UserFolder(), "ContractTemplates"); }
        public string BehaviourIconsFolder() { return Path.Combine(UserFolder(), "BehaviourIcons"); }
        public string StudentPhotosFolder() { return Path.Combine(UserFolder(), "StudentPhotos"); }
        public string ImagesFolder() { return Path.Combine(UserFolder(), "Images"); }

        public string DocumentsPath() { return WithDelimiter(DocumentsFolder()); }
        public string CachePath() { return WithDelimiter(CacheFolder()); }
        public string TempPath() { return WithDelimiter(TempFolder()); }
        public string UserPath() { return WithDelimiter(UserFolder()); }
        public string UserCachePath() { return WithDelimiter(UserCacheFolder()); }
        public string DailyContentPath() { return WithDelimiter(DailyContentFolder()); }
        public string DoodlePath() { return WithDelimiter(DoodleFolder()); }
        public string InfoPath() { return WithDelimiter(InfoFolder()); }
        public string HelpPath() { return WithDelimiter(HelpFolder()); }
        public string ContractsPath() { return WithDelimiter(ContractsFolder()); }
        public string ContractTemplatesPath() { return WithDelimiter(ContractTemplatesFolder()); }
        public string BehaviourIconsPath() { return WithDelimiter(BehaviourIconsFolder()); }
        public string StudentPhotosPath() { return WithDelimiter(StudentPhotosFolder()); }
        public string ImagesPath() { return WithDelimiter(ImagesFolder()); }

        private string WithDelimiter(string folder)
        {
            // With '/' as the separator, "<root>/Cache" becomes "<root>/Cache/".
            return folder + DirectoryDelimiter();
        }

        #endregion
    }
}
