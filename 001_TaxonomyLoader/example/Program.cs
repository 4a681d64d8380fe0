/*
 * Loads a taxonomy from an entry point schema, prints the label trees of its presentation links,
 * then reads an XBRL instance, lists its facts with labels and writes the instance XML back out.
 * Main loads the taxonomy before any TaxonomyManaging query and fills
 * InstanceClass.NamespacesPrefix before reading or generating the instance. PrintTree walks arc
 * children recursively. The exit code is 1 for bad usage, 2 when the file is not an instance, and
 * 0 on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TaxonomyLoader;

namespace TaxonomyLoaderExample
{
    /// <summary>
    /// TaxonomyLoaderExample.exe entryPoint.xsd instance.xml [output.xml] [language]
    /// Loads the taxonomy, prints each presentation link's tree with labels, reads the instance
    /// and writes it back out (to output.xml, or to the console when no output is given).
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // With fewer than two arguments nothing is loaded; usage is printed and 1 is returned.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: TaxonomyLoaderExample.exe <entry point .xsd> <instance .xml> [output .xml] [language]");
                return 1;
            }
            string entryPoint = args[0];
            string instancePath = args[1];
            // The arguments are positional, so a language can only be given together with an
            // output path.
            string outputPath = args.Length > 2 ? args[2] : null;
            // The language is a static setting and is assigned before loading and before any label
            // lookup.
            if (args.Length > 3)
                TaxonomyManaging.language = args[3];

            // A URL schema location is read from the download folder; here the folder beside the
            // entry point.
            string downloadFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(entryPoint)), "download");
            TaxonomyLoading loading = new TaxonomyLoading(downloadFolder, ProxySettings.GetProxySettings(), null);
            loading.LoadEntireTaxonomy(entryPoint, true, true);

            TaxonomyManaging txm = new TaxonomyManaging();
            Console.WriteLine("Taxonomy: " + TaxonomyManaging._DTS.XsdSchemas.Count + " schemas, "
                + TaxonomyManaging._DTS.LabelLinkbases.Count + " label, "
                + TaxonomyManaging._DTS.PresentationLinkbases.Count + " presentation, "
                + TaxonomyManaging._DTS.CalculationLinkbases.Count + " calculation, "
                + TaxonomyManaging._DTS.DefinitionLinkbases.Count + " definition linkbases");

            // The root arcs of each presentation link are printed at depth 1, and their
            // descendants are printed below them.
            foreach (TaxonomyManaging.ExtendedLink extLink in txm.GetExtendedLinks(LinkbaseRole.Presentation))
            {
                Console.WriteLine();
                Console.WriteLine(extLink.Title + "  <" + extLink.RoleUri + ">");
                foreach (PresentationArc arc in txm.GetPresentationArcs(extLink.RoleUri))
                {
                    PrintTree(txm, arc, 1);
                }
            }

            // Facts are written with the taxonomy's prefixes.
            Dictionary<string, string> prefNs = txm.GetAllPrefixNamespaces();
            // The map is inverted, from prefix to namespace into namespace to prefix. When two
            // prefixes share a namespace, the ContainsKey check keeps the first one enumerated, so
            // Add does not throw on a duplicate key.
            InstanceClass.NamespacesPrefix = new Dictionary<string, string>();
            foreach (string prefix in prefNs.Keys)
            {
                if (!InstanceClass.NamespacesPrefix.ContainsKey(prefNs[prefix]))
                    InstanceClass.NamespacesPrefix.Add(prefNs[prefix], prefix);
            }

            InstanceClass instanceClass = new InstanceClass();
            InstanceData insd = instanceClass.ReadInstance(instancePath);
            // ReadInstance returning null is treated as the file not being an instance, and the
            // program exits with 2.
            if (insd == null)
            {
                Console.WriteLine("Not an XBRL instance: " + instancePath);
                return 2;
            }
            Console.WriteLine();
            Console.WriteLine("Instance: " + insd.insCtxs.Count + " contexts, " + insd.insUns.Count + " units, "
                + insd.insEls.Count + " facts, " + insd.TplTnst.Count + " tuples, " + insd.insFns.Count + " footnotes");
            foreach (InstanceElement el in insd.insEls)
            {
                Console.WriteLine("  " + txm.GetLabelValue(el.ElementHref, LabelRole.Label) + " [" + el.contextRef + "] = " + el.value);
            }

            // Collects the distinct namespaces of the facts in first-seen order for
            // GenerateInstance.
            List<string> nsUsed = new List<string>();
            foreach (InstanceElement el in insd.insEls)
                if (!nsUsed.Contains(el.ElementNs)) nsUsed.Add(el.ElementNs);
            // Uses the instance's first schemaRef if it has one, otherwise the entry point's file
            // name, e.g. "C:\t\entry.xsd" gives "entry.xsd".
            string schemaRef = insd.SchemaRef.Count > 0 ? insd.SchemaRef[0] : Path.GetFileName(entryPoint);
            string xml = instanceClass.GenerateInstance(insd, schemaRef, prefNs, nsUsed, "");
            if (outputPath == null)
            {
                Console.WriteLine();
                Console.WriteLine(xml);
            }
            else
            {
                File.WriteAllText(outputPath, xml);
                Console.WriteLine("Instance written to " + outputPath);
            }
            return 0;
        }

        static void PrintTree(TaxonomyManaging txm, PresentationArc arc, int depth)
        {
            // Indents two spaces per level, so depth 3 gives six spaces. ElId keeps only the text
            // after '#'.
            Console.WriteLine(new string(' ', depth * 2) + txm.GetLabelValue(arc.ToHref, arc.PreferredLabel) + "  (" + arc.ToHref.ElId() + ")");
            foreach (PresentationArc child in arc.Children)
            {
                PrintTree(txm, child, depth + 1);
            }
        }
    }
}
