/*
 * Holds two static helpers. CheckAndCopyDll reads a stack trace that names an iFile.DLL metadata
 * path, recreates that folder path and copies the DLL there from Constant.BaseDir. PackageZipFiles
 * walks a directory tree through GenerateFileList and writes it into a zip archive with
 * SharpZipLib.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
namespace FilingInformation
{
    public class Common
    {
        /// <summary>
        /// Acts only when the trace contains "assembly\dl3"; toWrite also saves the raw trace to
        /// Constant.CommonDir. Any failure while parsing, creating folders or copying is logged and
        /// not rethrown.
        /// </summary>
        public static void CheckAndCopyDll(string stackTrace, bool toWrite)
        {
            if (!String.IsNullOrEmpty(stackTrace))
            {
                if (stackTrace.Contains("assembly\\dl3"))
                {
                    if (toWrite)
                    {
                        System.IO.File.WriteAllText(Constant.CommonDir + "\\stackTrace.txt", stackTrace);
                    }
                    string outputFile = String.Empty;
                    try
                    {
                        // Example: for "Metadata file 'C:\A\B\iFile.DLL'", input is
                        // C:\A\B\iFile.DLL. Splitting on backslash gives C:, A, B and iFile.DLL,
                        // so the code creates C:\A and C:\A\B and copies BaseDir\iFile.DLL to
                        // C:\A\B\iFile.DLL.
                        int pFrom = stackTrace.IndexOf("Metadata file '") + "Metadata file '".Length;
                        int pTo = stackTrace.IndexOf("iFile.DLL", pFrom) + "iFile.DLL".Length;

                        string input = stackTrace.Substring(pFrom, pTo - pFrom);
                        string[] arr = input.Split('\\');
                        outputFile = arr[0];
                        for (int i = 1; i < arr.Length - 1; i++)
                        {
                            outputFile = outputFile + "\\" + arr[i];
                            if (!System.IO.Directory.Exists(outputFile))
                                System.IO.Directory.CreateDirectory(outputFile);
                        }
                        System.IO.File.Copy(Constant.BaseDir + "\\" + arr[arr.Length - 1], outputFile + "\\" + arr[arr.Length - 1]);
                        ApplicationLog.WriteEvent("Please restart application and check as iFile.DLL file copied successfully!!");
                        ApplicationLog.WriteEvent("Paste path: " + outputFile + "\\" + arr[arr.Length - 1]);
                        string destFileTxt = System.IO.File.ReadAllText(Constant.BaseDir + "\\iFile.dll.config");
                    }
                    catch (Exception e1)
                    {
                        ApplicationLog.WriteLog(e1);
                    }
                    
                }
            }
            
        }

        /// <summary>
        /// Entry names drop the parent of tempDir plus one separator, so they begin with tempDir's
        /// own folder name. For C:\work\pkg the parent C:\work has length 7, giving 8, and
        /// C:\work\pkg\a.xml becomes pkg\a.xml.
        /// </summary>
        public static void PackageZipFiles(string tempDir, string zipFile)
        {
            ArrayList list = GenerateFileList(tempDir);
            int outPathLength = System.IO.Directory.GetParent(tempDir).ToString().Length;
            outPathLength = outPathLength + 1;
            System.IO.FileStream ss;
            byte[] data;
            string[] arrPath = tempDir.Split('\\');
            string ZipFile = (zipFile);
            ZipOutputStream outputStream = new ZipOutputStream(File.Create(ZipFile));

            // 9 is SharpZipLib's highest compression level.
            outputStream.SetLevel(9);

            ZipEntry entry;

            foreach (string strs in list)
            {
                entry = new ZipEntry(strs.Remove(0, outPathLength));
                // 2048 is general purpose bit 11, which marks the entry name as UTF-8.
                entry.Flags = 2048;
                entry.IsUnicodeText = true;
                outputStream.PutNextEntry(entry);
                // Names ending in "/" mark empty folders and get no data. Each file is read whole
                // into memory before it is written.
                if (!strs.EndsWith("/"))
                {
                    ss = File.OpenRead(strs);
                    data = new byte[ss.Length];
                    ss.Read(data, 0, data.Length);
                    ss.Close();
                    outputStream.Write(data, 0, data.Length);
                }

            }

            outputStream.Finish();
            outputStream.Close();
            outputStream = null;

            outputStream = null;
        }

        /// <summary>
        /// Adds the files of Dir first, then recurses into each subfolder. A folder with neither
        /// files nor subfolders is added as Dir + "/".
        /// </summary>
        static ArrayList GenerateFileList(string Dir)
        {
            ArrayList list = new ArrayList();
            bool Empty = true;
            foreach (string f in System.IO.Directory.GetFiles(Dir))
            // for each file
            {
                list.Add(f);
                Empty = false;
            }

            if (Empty)
            {
                if (System.IO.Directory.GetDirectories(Dir).Length == 0)
                // if empty directory
                {
                    list.Add(Dir + "/");
                }
            }

            foreach (string dirs in System.IO.Directory.GetDirectories(Dir))
            // recursive
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    list.Add(obj);
                }
            }
            return list;

        }
    }
}
