/*
 * Keeps auto-save settings in AutoSave.xml under CommonData.FolderSettingsPath, loaded once into
 * the shared static xdoc when the class is first used. GetAutoSavedetails turns each root child
 * named Element into an object with its Interval and IsAllowed attributes. setAutoSaveDeatials
 * writes new values into that same in-memory document and saves it back, so later reads in the
 * process see them.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using iFile.iFileCore.Classes;

namespace iFile.iFileCustom.Classes
{
    //Purpose : To Get and Set Details of Auto SAVE

    class AllowedAutoSave
    {
        int autosaveInterval;
        bool isAutoSaveAllowed;
        static XDocument xdoc = XDocument.Load(CommonData.FolderSettingsPath + @"\AutoSave.xml");

        //To Get Coding Values of Auto Save
        public static List<AllowedAutoSave> GetAutoSavedetails()
        {
            // A missing Interval or IsAllowed attribute makes .Value throw a
            // NullReferenceException.
            var Ele = xdoc.Root.Elements().Where(xele => xele.Name == "Element").ToList();
            List<AllowedAutoSave> autosave = new List<AllowedAutoSave>();
            foreach (var v in Ele)
            {
                AllowedAutoSave aas = new AllowedAutoSave();
                aas.Interval = Convert.ToInt32(v.Attribute("Interval").Value);
                aas.IsAllowed = Convert.ToBoolean(v.Attribute("IsAllowed").Value);
                autosave.Add(aas);
            }
            return autosave;
        }

        //To Set Coding Values of Auto Save
        public static void setAutoSaveDeatials(int interval, bool isAllowed)
        {
            // Every Element under the AllowedAutoSave root gets the same values.
            var Elems = xdoc.Elements("AllowedAutoSave").Elements("Element").Select(c => c);
            // Matches only when the root is named AllowedAutoSave; otherwise nothing changes, yet
            // the file is still saved. Convert.ToString writes True or False, which
            // Convert.ToBoolean in the reader parses back.
            foreach (var ele in Elems)
            {
                ele.Attribute("Interval").Value = Convert.ToString(interval);
                ele.Attribute("IsAllowed").Value = Convert.ToString(isAllowed);
            }
            xdoc.Save(CommonData.FolderSettingsPath + @"\AutoSave.xml");

        }


        public int Interval
        { get { return autosaveInterval; } set { autosaveInterval = value; } }
        public bool IsAllowed
        { get { return isAutoSaveAllowed; } set { isAutoSaveAllowed = value; } }
    }
}
