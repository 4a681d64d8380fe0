using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Reads and writes the files of a data migration (template data, content page data, tasks)
    /// as XML, and records in the workbook's project configuration that the template was
    /// migrated to this tool version and that the full-view links were put in place.
    /// </summary>
    class DataMigrationHelper
    {
        public void SaveTemplateData(TemplateData templateData, string path)
        {
            Save(templateData, path);
        }

        public TemplateData LoadTemplateData(string path)
        {
            return Load<TemplateData>(path);
        }

        public void SaveContentPageData(List<BackupInformation> contentPageData, string path)
        {
            Save(contentPageData, path);
        }

        /// <summary>
        /// Tasks are written as FilingInformation.exe reads them (ImportData.LoadTaks): each Task
        /// with a Name attribute, its Parameters element straight after it, and each Parameter with
        /// Name and Value attributes.
        /// </summary>
        public void SaveTasks(FilingInformation.Tasks tasks, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            XElement root = new XElement("Tasks");
            foreach (FilingInformation.Tasks.Task t in tasks.TaskList)
            {
                XElement parameters = new XElement("Parameters");
                foreach (FilingInformation.Tasks.Parameter p in t.Parameters)
                {
                    XElement parameter = new XElement("Parameter");
                    parameter.Add(new XAttribute("Name", p.Name ?? ""));
                    parameter.Add(new XAttribute("Value", p.Value ?? ""));
                    parameters.Add(parameter);
                }
                XElement task = new XElement("Task");
                task.Add(new XAttribute("Name", t.Name ?? ""));
                task.Add(parameters);
                root.Add(task);
            }
            XDocument xdoc = new XDocument(root);
            xdoc.Save(path, SaveOptions.DisableFormatting);
        }

        public FilingInformation.Tasks LoadTaks(string path)
        {
            FilingInformation.Tasks tasks = new FilingInformation.Tasks();
            XDocument xdoc = XDocument.Load(path);
            foreach (XElement t in xdoc.Root.Elements("Task"))
            {
                FilingInformation.Tasks.Task task = new FilingInformation.Tasks.Task();
                task.Name = (string)t.Attribute("Name");
                foreach (XElement p in t.Descendants("Parameter"))
                {
                    FilingInformation.Tasks.Parameter parameter = new FilingInformation.Tasks.Parameter();
                    parameter.Name = (string)p.Attribute("Name");
                    parameter.Value = (string)p.Attribute("Value");
                    task.Parameters.Add(parameter);
                }
                tasks.TaskList.Add(task);
            }
            return tasks;
        }

        /// <summary>
        /// Stamps the template with the tool's AppVersion, so the next start finds it up to date
        /// and does not migrate it again.
        /// </summary>
        public void WriteTemplateVersion()
        {
            CommonData._PROJECTCONFIG.VersionNo = ConfigurationManager.AppSettings["AppVersion"];
            CommonData._PROJECTCONFIG.WriteProjectConfig();
        }

        /// <summary>
        /// Records that the notes were rebuilt from the full-view link data, so the next start
        /// uses that link data too.
        /// </summary>
        public void WriteIsTriggered()
        {
            CommonData._PROJECTCONFIG.IsTriggered = "true";
            CommonData._PROJECTCONFIG.WriteProjectConfig();
        }

        private static void Save<T>(T data, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
            }
        }

        private static T Load<T>(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
