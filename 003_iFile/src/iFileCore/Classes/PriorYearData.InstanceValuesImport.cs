/*
 * Imports prior-year XBRL data by finding the instance among the files under the import folder,
 * reading it and publishing it in the static EditXbrlData.InsData. When readOnlyInstance is false,
 * it switches to optimized load settings and runs two progress-form passes in turn: first the
 * instance values, then the customized data from the same folder. It then reports unmatched
 * elements and clears the shared instance. Cleanup in finally resets the import folder, restores
 * settings and clears extension presentation, so it runs even when a pass throws. Failures are
 * logged and shown, and the method returns false instead of rethrowing.
 */
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        public static string TaxonomyVersionBeforeDataMigration = string.Empty;

        public bool ImportDataValuesFromInstance(bool readOnlyInstance)
        {
            string startMessage = "import Instance  data value start";
            // now is reused for every timestamp; each message is joined to the time with no
            // separator.
            DateTime now = DateTime.Now;
            ApplicationLog.WriteTimeLog(startMessage + now.ToString());
            bool result;
            try
            {
                PriorYearData priorYearData = new PriorYearData();
                PriorYearDataHelper priorYearDataHelper = new PriorYearDataHelper();
                InstanceClass instanceClass = new InstanceClass();
                string importFolderPath = TempFolderPath.GetImportFolderPath();
                List<string> list = new List<string>();
                // Fills list by ref with every file found under the import folder; the whole set
                // is searched for the instance below.
                priorYearDataHelper.GetAllFilesRecursive(importFolderPath, ref list);
                string text = string.Empty;
                string text2 = string.Empty;
                List<string> list2 = new List<string>();
                // The first out value, text, is what ReadInstance receives on the next line.
                priorYearDataHelper.GetTaxonomyVersionFromInstance(list.ToArray(), out text, out text2);
                TaxonomyLoader.InstanceData instanceData = instanceClass.ReadInstance(text);
                // Shared static state: it is cleared again only on the successful non-read-only
                // path, so in read-only mode or after an exception it stays set.
                EditXbrlData.InsData = instanceData;
                if (!readOnlyInstance)
                {
                    GroupDate oldTemplateDate = new GroupDate();
                    GroupDate newTemplateDate = new GroupDate();
                    ImportPriorYearArgs priorYearArgs = new ImportPriorYearArgs();
                    // Starts true; whatever value it holds after the progress run is what
                    // ViewUnmatchedElements receives.
                    priorYearArgs.flagImportAll = true;
                    priorYearArgs.OldTemplateDate = oldTemplateDate;
                    priorYearArgs.NewTemplateDate = newTemplateDate;
                    priorYearArgs.insd = instanceData;
                    ImportPriorYearArgs importPriorYearArgs = priorYearArgs;
                    // The flag is true only around the load call and is set true again in finally
                    // just before RestoreSettings, so load and restore are paired.
                    CommonData.ApplyLoadRestoreSettings = true;
                    CommonData.LoadOptimizedSettings();
                    CommonData.ApplyLoadRestoreSettings = false;
                    // The args object goes to the callback, so results such as flagImportAll come
                    // back through it rather than through a return value.
                    ProgressForm dataProgressForm = new ProgressForm(new ProgressForm.FuncDelegate(PopulateImportedDataInSheet), importPriorYearArgs, string.Empty, "Importing XBRL File Data", "Please wait...", "Importing XBRL File Data");
                    dataProgressForm.RunProgressForm();
                    string dataEndMessage = "data import Instance end";

                    now = DateTime.Now;
                    ApplicationLog.WriteTimeLog(dataEndMessage + now.ToString());
                    
                    ImportCustomizedDataArgs customizedDataArgs = new ImportCustomizedDataArgs();
                    customizedDataArgs.DirectoryPath = importFolderPath;
                    customizedDataArgs.flagImportAll = true;
                    ImportCustomizedDataArgs importCustomizedDataArgs = customizedDataArgs;
                    string csvStartMessage = "AR CSV data import start";

                    now = DateTime.Now;
                    ApplicationLog.WriteTimeLog(csvStartMessage + now.ToString());
                    ProgressForm customizedProgressForm = new ProgressForm(new ProgressForm.FuncDelegate(PopulateImportedCustomizedDataInSheet), importCustomizedDataArgs, string.Empty, "Importing XBRL File Data", "Please wait...", "Importing XBRL File Data");
                    customizedProgressForm.RunProgressForm();
                    string csvEndMessage = "AR CSV data import end";
                    now = DateTime.Now;
                    ApplicationLog.WriteTimeLog(csvEndMessage + now.ToString());
                    // A cleared flag only raises a warning: the import continues and the method
                    // still returns true.
                    if (!importCustomizedDataArgs.flagImportAll)
                    {
                        MessageBox.Show("Customized Data for Perticular of members Could not imported due to invalid format.");
                    }
                    ViewUnmatchedElements(importPriorYearArgs.flagImportAll, true);
                    EditXbrlData.InsData = null;
                }
                // Also reached in read-only mode, where the instance is only read and stored.
                result = true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // Errors are swallowed after being logged and shown; callers learn of failure only
                // from the false result.
                MsgBox.Show(MessageResource.GEN_02, ex);
                result = false;
            }
            finally
            {
                // Read-only runs never loaded optimized settings, so nothing is restored and the
                // import folder is left as it is.
                if (!readOnlyInstance)
                {
                    TempFolderPath.ResetImportFolderPath();
                    CommonData.ApplyLoadRestoreSettings = true;
                    CommonData.RestoreSettings();
                    ImportExtensionPresentation.ClearPresentation();
                }
            }
            return result;
        }
    }
}
