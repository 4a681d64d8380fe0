using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Linq;

namespace iFile.iFileCore.Classes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class GroupSheets
    {

        private GroupSheetsSheet[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("Sheet", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GroupSheetsSheet[] Items
        {
            get
            {
                if (itemsField != null)
                { return itemsField; }
                GroupSheetsSheet[] _sItemsField = itemsField;
                return _sItemsField;
            }
            set
            {
                itemsField = value;
            }
        }

        public static List<string> GetDependantSheets(string selExtLink, List<GroupSheetsSheet> grpDetLst)
        {
            List<GroupSheetsSheet> odependantLst = new List<GroupSheetsSheet>();

            if (selExtLink != "")
            {
                GroupSheetsSheet ogrpLst = grpDetLst.Find(p => p.Name == selExtLink);

                odependantLst.Add(ogrpLst);
            }
            else
            {
                odependantLst = grpDetLst;
            }



            List<string> olstdependants = new List<string>();

            foreach (var item in odependantLst)
            {

                if (item != null && !string.IsNullOrEmpty(item.DependantSelection))
                {
                    string[] strDependant = Regex.Split(item.DependantSelection, "::");

                    olstdependants.AddRange(strDependant.ToList());
                }
            }
            return olstdependants;
        }

        public static List<string> SheetsToUnchecked(string selExtLink, List<GroupSheetsSheet> grpDetLst)
        {
            GroupSheetsSheet ogrpLst = grpDetLst.Find(p => p.Name == selExtLink);

            List<string> olstdependants = new List<string>();

            foreach (var item in grpDetLst)
            {

                if (ogrpLst != null)
                {
                    if (item.GroupName == ogrpLst.GroupName)
                    {
                        if (item.Name != selExtLink)
                        {
                            olstdependants.Add(item.Name);

                        }

                    }

                }
            }
            return olstdependants;
        }

        public static System.Drawing.Color GetColorForGroup(string sheetName, List<GroupSheetsSheet> grpDetLst)
        {
            Color colr = new Color();
            List<string> olstgrp = new List<string>();

            foreach (var item in grpDetLst)
            {
                if (!(olstgrp.Contains(item.GroupName)))
                    olstgrp.Add(item.GroupName);

            }

            foreach (string odt in olstgrp)
            {
                foreach (var item in grpDetLst)
                {
                    if (item.GroupName == odt)
                    {
                        if (item.Name == sheetName)
                        {
                            if (item.color == "1") { colr = Color.MistyRose; }
                            if (item.color == "2") { colr = Color.Bisque; }
                            if (item.color == "3") { colr = Color.Beige; }
                            if (item.color == "4") { colr = Color.Honeydew; }
                            if (item.color == "5") { colr = Color.Lavender; }
                            if (item.color == "6") { colr = Color.AliceBlue; }
                        }
                    }
                }
            }
            return colr;
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class GroupSheetsSheet
    {

        private string groupNameField;

        private string sheetNameField;

        private string nameField;

        private string colorField;

        private string dependantSelectionField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupName
        {
            get
            {
                return this.groupNameField;
            }
            set
            {
                this.groupNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SheetName
        {
            get
            {
                return this.sheetNameField;
            }
            set
            {
                this.sheetNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string color
        {
            get
            {
                return this.colorField;
            }
            set
            {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DependantSelection
        {
            get
            {
                return this.dependantSelectionField;
            }
            set
            {
                this.dependantSelectionField = value;
            }
        }
    }
}
