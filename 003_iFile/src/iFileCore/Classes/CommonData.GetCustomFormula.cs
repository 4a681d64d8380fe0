/*
 * Reads CustomFormula.xml from the custom XML folder into the static _CustomFormulaSheet list.
 * Each CustomFormula element under the root becomes one CustomFormulaSheet, mapping a source
 * sheet, primary and dimension to a destination sheet, primary and dimension.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;


using System.IO;
using System.Net.Mail;
using System.Xml.Linq;


namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        public static void GetCustomFormula()
        {
            // The list is reset before the file check, so a missing file leaves it empty instead
            // of holding entries from an earlier call.
            _CustomFormulaSheet = new List<CustomFormulaSheet>();
            if (!System.IO.File.Exists(iFileCustom.Classes.DataStructure.XMLFolderPath + "\\CustomFormula.xml")) return;

            XDocument doc;
            doc = XDocument.Load(iFileCustom.Classes.DataStructure.XMLFolderPath + "\\CustomFormula.xml");
            if (doc != null)
            {
                List<XElement> Fromulaedescriptionlist = doc.Root.Elements("Sheet").Select(a => a).ToList();
                foreach (XElement xml in doc.Root.Elements("CustomFormula"))
                {
                    // The type and Dependent attributes are optional and stay null when they are
                    // absent or empty.
                    string type =null;
                    string Dependent=null;
                    // The loop only sets type or Dependent when that attribute exists, because
                    // reading Value through a missing XAttribute would throw a
                    // NullReferenceException.
                    foreach (var element in xml.Attributes())
                    {
                        if (element.Name.LocalName == "type")
                        {
                            if (!string.IsNullOrEmpty(xml.Attribute("type").Value))
                            {
                                type = xml.Attribute("type").Value;
                            }
                            else
                            {
                                type =null;
                            }
                        }
                        if (element.Name.LocalName == "Dependent")
                        {
                            if (!string.IsNullOrEmpty(xml.Attribute("Dependent").Value))
                            {
                                Dependent = xml.Attribute("Dependent").Value;
                            }
                            else { Dependent = null; }

                        }
                    }

                    // Each CustomFormula element must carry all six source and destination
                    // attributes. If one is missing, a NullReferenceException stops the load, and
                    // entries added before that element stay in the list.
                    _CustomFormulaSheet.Add(new CustomFormulaSheet
                    {
                        SourceSheet = xml.Attribute("SourceSheet").Value,
                        SourcePrimary = xml.Attribute("SourcePrimary").Value,
                        SourceDimension = xml.Attribute("SourceDimension").Value,
                        DestinationSheet =xml.Attribute("DestinationSheet").Value,
                        DestinationPrimary = xml.Attribute("DestinationPrimary").Value,
                        DestinationDimension = xml.Attribute("DestinationDimension").Value,
                        type= type,
                        Dependent= Dependent,
                    });
                }
            }
        }
    }
}
