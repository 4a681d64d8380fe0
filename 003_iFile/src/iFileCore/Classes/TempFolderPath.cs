/// <summary>
/// Summary description for TempFolderPath.
/// </summary>
using System;
using System.IO;
using FilingInformation;
namespace iFile.iFileCore.Classes
{
    class TempFolderPath
    {
        #region Common path variable
        //Common Application data path
        public static string ApplicationDataPath = FilingInformation.Constant.CommonDir;

        /// <summary>
        /// Clears path by trying a recursive delete up to five times, swallowing each failure, then
        /// creates it. The result is true whenever creation does not throw. So true means the
        /// folder exists, not that it is empty: if all five deletes fail, CreateDirectory leaves
        /// the existing folder and its files in place.
        /// </summary>
        static private bool DeleteAndCreateDirectory(string path)
        {
            try
            {
                int retryCount = 0;
                while (Directory.Exists(path) && retryCount < 5)
                {
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch { }
                    retryCount++;
                }

                Directory.CreateDirectory(path);
                // Checks again through DirectoryInfo and creates the folder once more if it is
                // still not reported as present.
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                    di.Create();
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
        #region Temp Inst folder
        public static string GetTempInstanceFolderPath()
        {
            // Resolves to ApplicationDataPath + iFile2Temp\{CommonData.Guid}\TempInstance\ with a
            // trailing separator, so callers can append file names directly.
            string TempFolder = TempFolderPath.ApplicationDataPath + "iFile2Temp" + "\\" + CommonData.Guid + @"\TempInstance\";

            return TempFolder;
        }

        public static string GetTempTXTFolderPath()
        {
            // This folder sits directly under iFile2Temp rather than in the GUID folder. It is
            // shared across GUIDs, and no method here resets it.
            string TempFolder = TempFolderPath.ApplicationDataPath + "iFile2Temp" + @"\Annexture" + "\\";

            return TempFolder;
        }

        /// <summary>
        /// Makes sure the GUID folder exists, then empties TempInstance. Exceptions from creating
        /// the GUID folder are not caught and reach the caller; only failures inside
        /// DeleteAndCreateDirectory become false. The other Reset methods follow the same pattern.
        /// </summary>
        public static bool ResetTempInstanceFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\" + CommonData.Guid;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetTempInstanceFolderPath()))
                return false;

            return true;
        }

        #endregion
        #region Temp Min Tag instancefolder
        public static string GetTempMinTagInstanceFolderPath()
        {
            string TempFolder = TempFolderPath.ApplicationDataPath + "iFile2Temp" + "\\" + CommonData.Guid + @"\MinTagInstance\";

            return TempFolder;
        }

        public static bool ResetTempMinTagInstanceFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\" + CommonData.Guid;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetTempMinTagInstanceFolderPath()))
                return false;

            return true;
        }
        #endregion
        #region Temp folder to Zip/UnZip
        public static string GetTempZipFolderPath()
        {
            string TempFolder = TempFolderPath.ApplicationDataPath + "iFile2Temp" + "\\" + CommonData.Guid + @"\TmpZipFolder\";

            return TempFolder;
        }

        public static bool ResetTempZipFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\" + CommonData.Guid;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetTempZipFolderPath()))
                return false;

            return true;
        }
        #endregion
        #region Temp Instance folder for retaining on TX
        public static string GetTempRetainFolderPath()
        {
            string TempFolder = TempFolderPath.ApplicationDataPath + "iFile2Temp" + "\\" + CommonData.Guid + @"\RetainFolder\";

            return TempFolder;
        }

        public static bool ResetTempRetainFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\" + CommonData.Guid;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetTempRetainFolderPath()))
                return false;

            return true;
        }
        #endregion
        #region Intermediate Folder
        public static string GetIntermediateFolderPath()
        {
            string TempFolder = ApplicationDataPath + "iFile2Temp" + "\\" + CommonData.Guid + @"\IntermediateFolder\";

            return TempFolder;
        }

        public static bool ResetIntermediateFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\" + CommonData.Guid;
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetIntermediateFolderPath()))
                return false;

            return true;
        }
        #endregion
        #region Custom Common Guid Folders
        /// <summary>
        /// Creates iFile2Temp if needed, then clears and recreates iFile2Temp\{guid}\ with the same
        /// five-try delete as DeleteAndCreateDirectory. Any existing folder for that GUID is wiped
        /// first. Returns false only if creating the root or the GUID folder throws.
        /// </summary>
        public static bool CreateGuidFolder(string guid)
        {
            string folderPath = ApplicationDataPath + @"iFile2Temp\";
            try
            {
                if (!Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);
            }
            catch { return false; }
            folderPath = folderPath + guid + @"\";


            try
            {
                int retryCount = 0;
                while (Directory.Exists(folderPath) && retryCount < 5)
                {
                    try
                    {
                        Directory.Delete(folderPath, true);
                    }
                    catch { }
                    retryCount++;
                }

                Directory.CreateDirectory(folderPath);
                DirectoryInfo di = new DirectoryInfo(folderPath);
                if (!di.Exists)
                    di.Create();
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries up to five recursive deletes and ignores each failure. It returns true even if the
        /// folder still exists afterwards, so true does not prove the folder is gone.
        /// </summary>
        public static bool DeleteGuidFolder(string guid)
        {
            try
            {
                string path = ApplicationDataPath + @"iFile2Temp\" + guid + @"\";
                int retryCount = 0;
                while (retryCount < 5 && Directory.Exists(path))
                {
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch { }
                    retryCount++;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region DocMgmt
        public static string GetMigrationFolderPath()
        {
            // Not scoped by CommonData.Guid, so every GUID shares this folder.
            string TempFolder = ApplicationDataPath + @"iFile2Temp\DM\";

            return TempFolder;
        }

        public static bool ResetMigrationFolderPath()
        {
            // Creates DM first; DeleteAndCreateDirectory then deletes and recreates that same
            // folder.
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\DM";
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetMigrationFolderPath()))
                return false;

            return true;
        }

        /// <summary>
        /// Resolves to the same DM folder as GetMigrationFolderPath, so ResetImportFolderPath and
        /// ResetMigrationFolderPath each wipe files the other placed there.
        /// </summary>
        public static string GetImportFolderPath()
        {
            string TempFolder = ApplicationDataPath + @"iFile2Temp\DM\";

            return TempFolder;
        }

        public static bool ResetImportFolderPath()
        {
            string folderPath = TempFolderPath.ApplicationDataPath + @"iFile2Temp\DM";
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            if (!DeleteAndCreateDirectory(GetImportFolderPath()))
                return false;

            return true;
        }
        #endregion
    }
}
