using System;
using System.IO;
using TaxonomyLoader;
using Xunit;

// The loaded taxonomy is the static TaxonomyManaging._DTS, so tests must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TaxonomyLoader.Tests
{
    /// <summary>
    /// Paths of the shared sample data (tests/data) and a loader for it.
    /// </summary>
    static class SampleData
    {
        public const string CoreNs = "http://www.example.com/sample/2024/core";
        public const string RoleBase = "http://www.example.com/sample/2024/role/";

        public static string DataFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); }
        }

        public static string EntryPoint
        {
            get { return Path.Combine(DataFolder, "taxonomy", "sample-entry.xsd"); }
        }

        public static string Instance
        {
            get { return Path.Combine(DataFolder, "instance", "sample-instance.xml"); }
        }

        public static void Load()
        {
            TaxonomyManaging.language = "en";
            new TaxonomyLoading(Path.Combine(DataFolder, "download"), null, null).LoadEntireTaxonomy(EntryPoint, true, true);
        }

        /// <summary>
        /// A new empty folder under the temp folder.
        /// </summary>
        public static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TaxonomyLoaderTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A copy of the sample taxonomy folder, for tests that change files.
        /// </summary>
        public static string CopyTaxonomy(string toFolder)
        {
            Directory.CreateDirectory(toFolder);
            foreach (string file in Directory.GetFiles(Path.Combine(DataFolder, "taxonomy")))
                File.Copy(file, Path.Combine(toFolder, Path.GetFileName(file)));
            return Path.Combine(toFolder, "sample-entry.xsd");
        }
    }
}
