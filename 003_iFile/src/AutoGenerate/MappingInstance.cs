/*
 * Builds an XBRL instance from the open workbook by reading each mapped cell, turning it into a
 * fact and handing the collected facts, contexts and units to InstanceClass for output.
 * CreateInstance walks the mapping details in order. For each one it resolves the sheet and cell,
 * looks the tagged element up in the taxonomy, builds a period context and converts the cell text
 * according to the element's XBRL type. Numeric facts also get a currency unit and a decimals
 * value. Mappings that can't be resolved are skipped, and lookup, type and duplicate problems are
 * gathered in errorStr and shown in an error window once generation has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TaxonomyLoader;
using System.Windows.Forms;
using System.Xml;
using iFile.Classes;
using iFile.Project;
using iFile.Package;
using Microsoft.Office.Interop.Excel;

namespace iFile.AutoGenerate
{
    class MappingInstance
    {
        /// <summary>
        /// Taxonomy lookups shared by every mapping in a run: element hrefs, element details and
        /// the prefix-to-namespace table.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();
        /// <summary>
        /// Collects one "Error&gt;&gt;" line per problem; it is replaced at the start of each
        /// CreateInstance call, so errors never carry over between runs.
        /// </summary>
        StringBuilder errorStr = new StringBuilder();

        public void CreateInstance()
        {
            InstanceData _instance = new InstanceData();
            errorStr = new StringBuilder();
            List<string> nsrefs = new List<string>();

            // Loaded once up front and searched for the currency unit whenever a numeric fact is
            // met.
            List<Unit> units = Unit.GetUnits(true, true, true, true);

            List<MappingDetails> lstMps = MappingDetails.ReadMappingDetails();
            // Both period bounds are read from the clock at the start of the run; duration
            // contexts run from date1 to endDate and instant contexts use endDate.
            DateTime date1 = DateTime.Now;
            DateTime endDate = DateTime.Now;

            string entidentifier = "";
            string entscheme = "";
            // Fixed for the run: every numeric fact looks for a unit with this id, and decFactor
            // scales each numeric value and sets its decimals; with 1 nothing is scaled and the
            // decimals come only from the cell text.
            string _currency = "AED";
            double decFactor = 1;
            string instFileOutput = "";

            foreach (MappingDetails mp in lstMps)
            {
                //if no worksheet has got a sheetname equal to mp.sheetname then continue with next mappingdetail
                Worksheet _ws = null;
                try
                {
                    // Sheets[name] throws for a name the workbook doesn't have; the catch leaves
                    // _ws null so the mapping is skipped.
                    _ws = CommonData._WORKBOOK.Sheets[mp.SheetName] as Worksheet;
                }
                catch { }
                if (_ws == null)
                {
                    continue;
                }

                string cellStr;
                // Value2 holds the raw cell value, not its display text; a null result means the
                // mapping is skipped.
                cellStr = _ws.get_Range(mp.CellAddress, Type.Missing).Value2.ToNullString();

                if (cellStr == null)
                {
                    continue;
                }

                //get element based on the hreftype
                string elHref = txm.GetHrefById(mp.PrimaryTag);
                string elNs = "";
                // elNs is filled by reference with the element's namespace, which is collected
                // once in nsrefs and later passed to GenerateInstance.
                XsdElement elxsd = txm.GetElementDetailByHref(elHref, ref elNs);
                if (elxsd == null)
                {
                    errorStr.Append("Error>> Element not found in taxonomy " + mp.PrimaryTag).Append(Environment.NewLine);
                    continue;
                }
                if (!nsrefs.Contains(elNs)) nsrefs.Add(elNs);

                string prefix = "";
                string name = "";
                prefix = elxsd.Name;
                name = elxsd.Type;
                // Date items are read from the cell's Text, the formatted value Excel shows,
                // because Value2 holds a date as its serial number rather than a parsable date
                // string.
                if (name == "http://www.xbrl.org/2003/instance:dateItemType" || name == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                {
                    cellStr = _ws.get_Range(mp.CellAddress, Type.Missing).Text.ToString();
                }


                #region instance context
                InstanceContext instCon = new InstanceContext();

                instCon.EntityIdentifier = entidentifier;
                instCon.EntityScheme = entscheme;
                // Period types other than instant and duration leave the context's period fields
                // at their defaults.
                if (elxsd.PeriodType == "instant")
                {
                    instCon.IsInstant = true;
                    instCon.InstanceDate = endDate;
                }
                else if (elxsd.PeriodType == "duration")
                {
                    instCon.IsInstant = false;
                    instCon.PeriodEndDate = endDate;
                    instCon.PeriodStartDate = date1;
                }
                bool createtext = false;
                // The new context is added only when SetID sets createtext; the fact below refers
                // to whatever Id SetID gave instCon either way.
                instCon.SetID(_instance.insCtxs, ref createtext);

                if (createtext)
                {
                    _instance.insCtxs.Add(instCon);
                }
                #endregion //instance context

                #region instance element

                InstanceElement instEl = new InstanceElement();
                instEl.ElementNs = elNs;
                instEl.Element = prefix;
                instEl.contextRef = instCon.Id;



                // A derived type is mapped to its known base type; if that still fails, the error
                // is listed for the user but the fact is still processed.
                if (!XbrlType.IsKnownXbrlType(name))
                {
                    name = XbrlType.GetKnownBaseType(name);
                    if (!XbrlType.IsKnownXbrlType(name))
                    {
                        errorStr.Append("Error>> Unknown datatype " + elxsd.Type).Append(Environment.NewLine);
                    }
                }
                if (XbrlType.IsStringType(name))
                {
                    // Character 133 becomes three dots and line feeds become a break tag, then
                    // yes/no and true/false in any case are turned into lower-case true/false, so
                    // a string fact of "Yes" is written as "true".
                    cellStr = cellStr.Replace(Convert.ToChar(133).ToString(), "...");
                    cellStr = cellStr.Replace(Convert.ToChar(10).ToString(), "<br />");
                    if (cellStr.ToUpper() == "NO") cellStr = "false";
                    if (cellStr.ToUpper() == "YES") cellStr = "true";
                    if (cellStr.ToUpper() == "FALSE") cellStr = "false";
                    if (cellStr.ToUpper() == "TRUE") cellStr = "true";

                    // Taking the OuterXml of a text node escapes markup characters, so a cell
                    // reading "A & B" is stored as "A &amp; B".
                    XmlText xXmlText = (new XmlDocument()).CreateTextNode(cellStr);



                    instEl.value = xXmlText.OuterXml;
                }
                else if ((name == "http://www.xbrl.org/2003/instance:dateTimeItemType" || name == "http://www.xbrl.org/2003/instance:dateItemType"))
                {
                    // Convert.ToDateTime parses the displayed text with the current culture and
                    // throws if it can't read it; only the date part is kept, in yyyy-MM-dd form.
                    instEl.value = Convert.ToDateTime(cellStr).ToString("yyyy-MM-dd");
                }
                else if (name == "http://www.xbrl.org/2003/instance:booleanItemType")
                {
                    // Only the four words yes, no, true and false, in any case, are normalised;
                    // any other text is written unchanged as the boolean value.
                    if (cellStr.ToUpper() == "NO") cellStr = "false";
                    if (cellStr.ToUpper() == "YES") cellStr = "true";
                    if (cellStr.ToUpper() == "FALSE") cellStr = "false";
                    if (cellStr.ToUpper() == "TRUE") cellStr = "true";

                    instEl.value = cellStr;
                }
                else
                {
                    InstanceUnit unit = null;
                    // Every numeric fact uses the unit whose UnitID equals _currency; if none
                    // exists the user is told and this mapping is skipped, while later mappings
                    // still run.
                    foreach (Unit u in units)
                    {
                        if (u.UnitID == _currency)
                        {
                            unit = Unit.GetInstanceUnit(u);
                            break;
                        }
                    }
                    if (unit == null)
                    {
                        MessageBox.Show("Missing unit " + _currency, "BRADENO iFile");
                        continue;
                    }

                    bool addUnit = true;
                    // A unit goes into the instance only once: an existing entry with the same Id,
                    // Measure, numerator and denominator makes the add unnecessary.
                    foreach (InstanceUnit ins in _instance.insUns)
                    {
                        if (ins.Id == unit.Id
                            && ins.Measure == unit.Measure
                            && ins.UnitDenominator == unit.UnitDenominator
                            && ins.UnitNumerator == unit.UnitNumerator)
                        {
                            addUnit = false;
                            break;
                        }
                    }
                    if (addUnit) _instance.insUns.Add(unit);

                    instEl.unitRef = unit.Id;

                    // decimals starts at minus the number of tens in decFactor: with decFactor
                    // 1000 the loop runs for 1000, 100 and 10, giving n = -3, and with 1 it gives
                    // 0.
                    int n = 0;
                    for (double i = Math.Abs(decFactor); (((int)i / (1)) >= 10); i = i / 10)
                    {
                        n--;
                    }

                    // Digits after the point in the cell text are added back, so "12.50" gives
                    // decimals 2 with decFactor 1 and -1 with decFactor 1000.
                    if (cellStr.Contains('.'))
                    {
                        n += (cellStr.Split(new char[] { '.' })[1]).Length;
                    }
                    // Pure and share units whose count works out to 0 are marked exact with INF;
                    // every other numeric fact gets the computed count.
                    if ((instEl.unitRef.ToUpper() == "PURE" || instEl.unitRef.ToUpper() == "SHARE") && n == 0)
                    {
                        instEl.decimals = "INF";
                    }
                    else
                    {
                        instEl.decimals = n.ToString();
                    }
                    // The value is parsed with the current culture, multiplied by decFactor and
                    // written with the invariant culture, so the stored number always uses a point
                    // as its decimal separator.
                    instEl.value = (Convert.ToDouble(cellStr.Trim()) * decFactor).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }


                // A fact is identified by element and context; the first one found is kept and a
                // later one with a different value is only listed as an error.
                InstanceElement currEl = null;
                foreach (InstanceElement inel in _instance.insEls)
                {
                    if (inel.prefixElement == instEl.prefixElement &&
                        inel.contextRef == instEl.contextRef)
                    {
                        currEl = inel;
                        break;
                    }
                }


                if (currEl != null)
                {

                    // A later mapping giving the same value for the same element and context is
                    // dropped without an error.
                    if (currEl.value != instEl.value)
                    {
                        errorStr.Append("Error>> Duplicate Value for Element tag ").Append(instEl.Element).Append(" value ").Append(instEl.value).Append(Environment.NewLine);
                    }

                }
                else
                {
                    _instance.insEls.Add(instEl);
                }
                #endregion //instance element
            }


            //// Manage namespaces
            Dictionary<string, string> namespacePrefixes = txm.GetAllPrefixNamespaces();
            // The taxonomy table is stored inverted, namespace to prefix; Dictionary.Add throws if
            // two prefixes share one namespace.
            InstanceClass.NamespacesPrefix = new Dictionary<string, string>();
            foreach (string k in namespacePrefixes.Keys)
            {
                InstanceClass.NamespacesPrefix.Add(namespacePrefixes[k], k);
            }

            string outputFile = "";
            InstanceClass insGen = new InstanceClass();
            bool isPackage = false;
            // The fact, context and unit lists built above are passed on with the prefix table and
            // the collected namespaces, an empty output path and empty extra arrays.
            insGen.GenerateInstance(_instance, instFileOutput, namespacePrefixes, nsrefs, CommonData._PROJECTCONFIG.VersionNo,ref isPackage,String.Empty, new string[0], new string[0]);
            // The mappings that failed are listed for the user, as the validators list theirs.
            if (errorStr.Length > 0)
            {
                ErrorWindow errWind = new ErrorWindow(errorStr.ToString());
                errWind.Show();
            }
        }
    }
}
