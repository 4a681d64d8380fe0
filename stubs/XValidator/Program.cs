// Stand-in for the outside XBRL validator (Validator\XValidator.exe) that the add-in starts on Validate
// (iFileCore/Classes/GenerateInstance.cs): XValidator.exe "instance" -sp [parameters] -u "entry folder" -o "output folder" -x.
// It checks the instance given and writes its findings to XBRLout.csv in the output folder, one a line, in the form the
// add-in reads (FormulaError.ReturnErrorsFromCSV): code##E##line##column##check##description. Checks: the instance is
// well-formed XML; each fact's context and unit are in the instance; numeric facts hold numbers (cvc-datatype-valid);
// the summations of the calculation linkbases the instance's DTS names (x67, XBRL 2.1 §5.2.5.2).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace XValidator
{
    /// <summary>
    /// Check resolves each schemaRef and calls LoadSchema, which follows local imports, includes
    /// and linkbaseRefs, reads each file once through Loaded, and fills the shared Concepts and
    /// CalcLinkbases. The fact checks and CheckCalculations use these, so the schemas must load
    /// first. Any XmlException there leaves Errors holding only an x1 line, which Main writes to
    /// XBRLout.csv before returning 0. The number check applies only to facts with a unitRef whose
    /// name matches a loaded concept. Summation totals are compared after Round, which scales by 10
    /// to the decimals and back, so 1234.5 with decimals -1 becomes 1230. A decimals value that is
    /// not an integer, such as INF, leaves values unrounded.
    /// </summary>
    static class Program
    {
        static readonly XNamespace Xbrli = "http://www.xbrl.org/2003/instance";
        static readonly XNamespace Link = "http://www.xbrl.org/2003/linkbase";
        static readonly XNamespace Xlink = "http://www.w3.org/1999/xlink";
        static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";

        static readonly List<string> Errors = new List<string>();
        // Concepts by schema file name and id: namespace, local name, type.
        static readonly Dictionary<string, string[]> Concepts = new Dictionary<string, string[]>();
        static readonly List<XDocument> CalcLinkbases = new List<XDocument>();
        static readonly HashSet<string> Loaded = new HashSet<string>();
        static string EntryFolder = "";

        static int Main(string[] args)
        {
            string instance = Local(args[0]);
            string output = Path.GetDirectoryName(instance);
            // The add-in names the entry folder (-u) from its base folder, the one above the validator's own.
            for (int i = 1; i < args.Length - 1; i++)
                if (args[i] == "-o") output = Local(args[i + 1]);
                else if (args[i] == "-u") EntryFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", Local(args[i + 1]));
            try
            {
                Check(instance);
            }
            catch (XmlException ex)
            {
                Add("x1", ex.LineNumber, ex.LinePosition, "xml", "Instance is not well-formed: " + ex.Message);
            }
            File.WriteAllLines(Path.Combine(output, "XBRLout.csv"), Errors);
            return 0;
        }

        static string Local(string path)
        {
            return File.Exists(path) || Directory.Exists(path) ? path : path.Replace('\\', '/');
        }

        static void Add(string code, int line, int column, string check, string description)
        {
            Errors.Add(code + "##E##" + line + "##" + column + "##" + check + "##" + description.Replace("\r", " ").Replace("\n", " "));
        }

        static void Check(string instance)
        {
            XDocument doc = XDocument.Load(instance, LoadOptions.SetLineInfo);
            string folder = Path.GetDirectoryName(Path.GetFullPath(instance));
            foreach (XElement schemaRef in doc.Root.Elements(Link + "schemaRef"))
            {
                // A schemaRef the instance's folder doesn't hold is looked for in the entry folder (-u).
                string href = ((string)schemaRef.Attribute(Xlink + "href")).Replace('\\', '/');
                LoadSchema(File.Exists(Path.Combine(folder, href)) ? Path.Combine(folder, href) : Path.Combine(EntryFolder, Path.GetFileName(href)));
            }

            HashSet<string> contexts = new HashSet<string>(doc.Root.Elements(Xbrli + "context").Select(c => (string)c.Attribute("id")));
            HashSet<string> units = new HashSet<string>(doc.Root.Elements(Xbrli + "unit").Select(u => (string)u.Attribute("id")));
            List<XElement> facts = doc.Root.Descendants().Where(e => e.Attribute("contextRef") != null).ToList();
            Dictionary<string, string> types = Concepts.Values.GroupBy(c => c[0] + "#" + c[1]).ToDictionary(g => g.Key, g => g.First()[2]);
            foreach (XElement fact in facts)
            {
                IXmlLineInfo li = fact;
                string context = (string)fact.Attribute("contextRef");
                string unit = (string)fact.Attribute("unitRef");
                if (!contexts.Contains(context))
                    Add("x2", li.LineNumber, li.LinePosition, "context", "contextRef '" + context + "' of " + fact.Name.LocalName + " names no context in the instance");
                if (unit != null && !units.Contains(unit))
                    Add("x3", li.LineNumber, li.LinePosition, "unit", "unitRef '" + unit + "' of " + fact.Name.LocalName + " names no unit in the instance");
                string type;
                decimal number;
                if (unit != null && types.TryGetValue(fact.Name.NamespaceName + "#" + fact.Name.LocalName, out type)
                    && !decimal.TryParse(fact.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) && (string)fact.Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil") != "true")
                    Add("cvc-datatype-valid", li.LineNumber, li.LinePosition, "datatype", "cvc-datatype-valid.1.2.1: '" + fact.Value + "' is not a valid value for '" + type.Split(':').Last() + "'.");
            }
            CheckCalculations(facts);
        }

        static void LoadSchema(string file)
        {
            file = Path.GetFullPath(file);
            if (!File.Exists(file) || !Loaded.Add(file))
                return;
            XDocument xsd = XDocument.Load(file);
            string ns = (string)xsd.Root.Attribute("targetNamespace");
            string folder = Path.GetDirectoryName(file);
            foreach (XElement el in xsd.Root.Elements(Xsd + "element").Where(e => e.Attribute("id") != null))
                Concepts[Path.GetFileName(file) + "#" + (string)el.Attribute("id")] = new[] { ns, (string)el.Attribute("name"), (string)el.Attribute("type") ?? "" };
            foreach (XElement imp in xsd.Root.Elements().Where(e => e.Name == Xsd + "import" || e.Name == Xsd + "include"))
            {
                string location = (string)imp.Attribute("schemaLocation");
                if (location != null && !location.Contains("://"))
                    LoadSchema(Path.Combine(folder, location));
            }
            foreach (XElement lbRef in xsd.Descendants(Link + "linkbaseRef"))
            {
                string href = (string)lbRef.Attribute(Xlink + "href");
                string lbFile = Path.GetFullPath(Path.Combine(folder, href));
                if (href.Contains("://") || !File.Exists(lbFile) || !Loaded.Add(lbFile))
                    continue;
                XDocument lb = XDocument.Load(lbFile);
                if (lb.Root.Elements(Link + "calculationLink").Any())
                    CalcLinkbases.Add(lb);
            }
        }

        // Each summation-item parent fact must equal the weighted sum of its child facts of the same context and unit,
        // both rounded to the parent's decimals; a parent with no child facts is not checked.
        static void CheckCalculations(List<XElement> facts)
        {
            foreach (XElement link in CalcLinkbases.SelectMany(lb => lb.Root.Elements(Link + "calculationLink")))
            {
                Dictionary<string, string[]> locs = new Dictionary<string, string[]>();
                foreach (XElement loc in link.Elements(Link + "loc"))
                {
                    string[] concept;
                    if (Concepts.TryGetValue(Path.GetFileName(((string)loc.Attribute(Xlink + "href")).Split('#')[0]) + "#" + ((string)loc.Attribute(Xlink + "href")).Split('#')[1], out concept))
                        locs[(string)loc.Attribute(Xlink + "label")] = concept;
                }
                var arcs = link.Elements(Link + "calculationArc")
                    .Where(a => ((string)a.Attribute(Xlink + "arcrole")).EndsWith("summation-item") && locs.ContainsKey((string)a.Attribute(Xlink + "from")) && locs.ContainsKey((string)a.Attribute(Xlink + "to")))
                    .GroupBy(a => (string)a.Attribute(Xlink + "from"));
                foreach (var parent in arcs)
                {
                    string[] p = locs[parent.Key];
                    foreach (XElement parentFact in facts.Where(f => f.Name.NamespaceName == p[0] && f.Name.LocalName == p[1]))
                    {
                        decimal parentValue;
                        if (!decimal.TryParse(parentFact.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parentValue))
                            continue;
                        string context = (string)parentFact.Attribute("contextRef");
                        string unit = (string)parentFact.Attribute("unitRef");
                        decimal sum = 0;
                        List<string> children = new List<string>();
                        foreach (XElement arc in parent)
                        {
                            string[] c = locs[(string)arc.Attribute(Xlink + "to")];
                            decimal weight = decimal.Parse((string)arc.Attribute("weight") ?? "1", CultureInfo.InvariantCulture);
                            foreach (XElement childFact in facts.Where(f => f.Name.NamespaceName == c[0] && f.Name.LocalName == c[1] && (string)f.Attribute("contextRef") == context && (string)f.Attribute("unitRef") == unit))
                            {
                                decimal childValue;
                                if (!decimal.TryParse(childFact.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out childValue))
                                    continue;
                                sum += weight * childValue;
                                children.Add("[@name = " + c[1] + " @fact =" + childValue.ToString(CultureInfo.InvariantCulture) + " @weight =" + weight.ToString(CultureInfo.InvariantCulture) + "]");
                            }
                        }
                        if (children.Count == 0 || Round(sum, parentFact) == Round(parentValue, parentFact))
                            continue;
                        IXmlLineInfo li = parentFact;
                        Add("x67", li.LineNumber, li.LinePosition, "calculation", "5.2.5 [InconsistentCalculation] : PARENT [@name = " + p[1] + " @fact =" + parentValue.ToString(CultureInfo.InvariantCulture)
                            + " @context = " + context + " @unit = " + unit + " @actualsumofchildren = " + sum.ToString(CultureInfo.InvariantCulture) + " ] CHILD " + string.Join(", ", children));
                    }
                }
            }
        }

        static decimal Round(decimal value, XElement fact)
        {
            int decimals;
            if (!int.TryParse((string)fact.Attribute("decimals"), out decimals))
                return value;
            decimal scale = (decimal)Math.Pow(10, decimals);
            return Math.Round(value * scale, MidpointRounding.AwayFromZero) / scale;
        }
    }
}
