/*
 * Manages temporary folders under the roaming application-data folder, in an iFile2Temp subfolder
 * named after CommonData.Guid or a given guid. Creating a folder deletes any existing folder of
 * that name with its contents and then recreates it empty. Most failures are reported as a false
 * return value instead of an exception.
 */
using System;
using System.IO;

namespace iFile.Package.InsGen
{
    class TempFolderPath
    {
        /// <summary>
        /// Evaluated once when the type is first used. As a public static field, it can be
        /// reassigned, which would move every path built below.
        /// </summary>
        public static string ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static string GetTempInstanceFolderPath()
        {
            // The returned path ends with a backslash, while ResetTempInstanceFolderPath builds
            // the same folder path without one.
            return ApplicationDataPath + @"\iFile2Temp\" + Classes.CommonData.Guid + @"\";
        }

        /// <summary>
        /// The net effect is an empty guid folder. The first CreateDirectory call is outside any
        /// try, so an exception there reaches the caller instead of giving false.
        /// </summary>
        public static bool ResetTempInstanceFolderPath()
        {
            string path = ApplicationDataPath + @"\iFile2Temp\" + Classes.CommonData.Guid;

            //If such Directory does not exist on the path, create one
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            //If directory exist, delete directory and content recursively. 
            if (!DeleteAndCreateDirectory(GetTempInstanceFolderPath())) return false;
            return true;
        }

        private static bool DeleteAndCreateDirectory(string path)
        {
            try
            {
                //If exist directory, first of all delete it.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }

                //create directory on the Path
                Directory.CreateDirectory(path);
                // After CreateDirectory, existence is checked again through DirectoryInfo, and
                // Create is called if the folder is still missing.
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                {
                    di.Create();
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First ensures iFile2Temp exists, then wipes and recreates the guid folder. A failure in
        /// either step returns false, and an existing folder's contents are lost.
        /// </summary>
        public static bool CreateGuidFolder(string guid)
        {
            string path = ApplicationDataPath + @"\iFile2Temp\";
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
                return false;
            }

            path = path + guid + @"\";
            try
            {
                //If exist directory, first of all delete it.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }

                //create directory on the Path
                Directory.CreateDirectory(path);
                DirectoryInfo di = new DirectoryInfo(path);
                if (!di.Exists)
                {
                    di.Create();
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A folder that does not exist counts as success. False is returned only if the delete
        /// throws.
        /// </summary>
        public static bool DeleteGuidFolder(string guid)
        {
            try
            {
                string path = ApplicationDataPath + @"\iFile2Temp\" + guid + @"\";
                //If exist directory, delete it.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
