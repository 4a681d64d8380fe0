/*
 * Converts objects of the reference type T to and from XML with XmlSerializer, writing to a disk
 * file, to an isolated storage store when one is passed, or to a string. Serialization errors are
 * first passed as text to CommonData.CheckAndCopyDll. The file overloads then log them through
 * ApplicationLog and never rethrow, while the string Save lets them reach the caller. Readers from
 * CreateTextReader feed the file Load, and every Load returns null when reading or parsing fails.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using iFile.iFileCore.Classes;
using System.IO.IsolatedStorage;
using System.Data.OleDb;
using System.Windows.Forms;
using FilingInformation;
using CommonData = iFile.iFileCore.Classes.CommonData;

namespace iFile.iFileCustom.Utility
{
    /// <summary>
    /// T must be a class so that a failed or mismatched read can yield null through the as cast.
    /// </summary>
    public static class ActionXMLSerializer<T> where T : class
    {
        #region Serialization
        /// <summary>
        /// Serializes into memory before touching storage, so a failing serializer leaves any
        /// existing target untouched; every failure ends in the outer catch, which only logs it, so
        /// callers get no signal that the save failed.
        /// </summary>
        public static void Save(T objectToSerialize, string path, IsolatedStorageFile isolatedStorageFolder = null)
        {
            try
            {
                byte[] data;
                using (var buffer = new MemoryStream())
                {
                    try
                    {
                        var serializer = new XmlSerializer(objectToSerialize.GetType());
                        serializer.Serialize(buffer, objectToSerialize);
                        buffer.Close();
                    }
                    catch (Exception e)
                    {
                        CommonData.CheckAndCopyDll(e.ToString());
                        throw e;
                    }
                    data = buffer.ToArray();
                }
                // With a store, path is relative to it: its directory part is created inside the
                // store, the file is overwritten with FileMode.Create, and the disk branch below
                // is skipped.
                if (isolatedStorageFolder != null)
                {
                    string storeDirectory = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(storeDirectory))
                    {
                        isolatedStorageFolder.CreateDirectory(storeDirectory);
                    }
                    using (var storeOutput = new IsolatedStorageFileStream(path, FileMode.Create, isolatedStorageFolder))
                    {
                        storeOutput.Write(data, 0, data.Length);
                    }
                    return;
                }
                string directory = Path.GetDirectoryName(path);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // The existing file is deleted only after serialization has succeeded.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                using (var output = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    output.Write(data, 0, data.Length);
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteLog(e);
            }
        }

        /// <summary>
        /// Returns the XML text for the object's runtime type, or an empty string for null input;
        /// unlike the file overload, a serialization error is rethrown to the caller after the DLL
        /// check.
        /// </summary>
        public static string Save(T objectToSerialize)
        {
            TextWriter writer = new StringWriter();
            if (objectToSerialize != null)
            {
                try
                {
                    var serializer = new XmlSerializer(objectToSerialize.GetType());
                    serializer.Serialize(writer, objectToSerialize);
                    if (writer != null)
                    {
                        return writer.ToString();
                    }
                }
                catch (Exception e)
                {
                    CommonData.CheckAndCopyDll(e.ToString());
                    throw e;
                }
            }
            return string.Empty;
        }
        #endregion

        #region DeSerialization
        /// <summary>
        /// Reads with the declared type T rather than a runtime type; any failure is logged first
        /// as an event naming the path and then as an error, and default(T), which is null, is
        /// returned.
        /// </summary>
        public static T Load(string path, IsolatedStorageFile isolatedStorageFolder)
        {
            var objectToSerialize = default(T);
            try
            {
                try
                {
                    using (var input = CreateTextReader(path, isolatedStorageFolder))
                    {
                        var serializer = new XmlSerializer(typeof(T));
                        objectToSerialize = serializer.Deserialize(input) as T;
                    }
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteEvent("Find path name=:" + path);
                    CommonData.CheckAndCopyDll(e.ToString());
                    throw e;
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteLog(e);
            }
            return objectToSerialize;
        }

        /// <summary>
        /// Returns null instead of throwing when the file cannot be opened, and the caller owns and
        /// disposes the reader; in a store, OpenOrCreate creates a missing file empty, so the
        /// problem surfaces later as a parse error in Load.
        /// </summary>
        public static System.IO.TextReader CreateTextReader(string path, IsolatedStorageFile isolatedStorageFolder)
        {
            TextReader textReader = null;
            try
            {
                if (isolatedStorageFolder == null)
                {
                    textReader = new StreamReader(path);
                }
                else
                {
                    textReader = new StreamReader(new IsolatedStorageFileStream(path, FileMode.OpenOrCreate, isolatedStorageFolder));
                }
            }
            catch { }
            return textReader;
        }
        #endregion

        #region DeSerialization from XML
        /// <summary>
        /// Parses XML text; a null string makes StringReader throw, which the outer catch logs. A
        /// parse error is logged in the inner catch and again in the outer one, and null is
        /// returned either way.
        /// </summary>
        public static T Load(string xmlStr)
        {
            var objectToSerialize = default(T);
            try
            {
                using (TextReader input = new StringReader(xmlStr))
                {
                    try
                    {
                        var serializer = new XmlSerializer(typeof(T));

                        objectToSerialize = serializer.Deserialize(input) as T;
                    }
                    catch (Exception e)
                    {
                        CommonData.CheckAndCopyDll(e.ToString());
                        ApplicationLog.WriteLog(e);
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                ApplicationLog.WriteLog(e);
            }
            return objectToSerialize;
        }
        #endregion
    }
}
