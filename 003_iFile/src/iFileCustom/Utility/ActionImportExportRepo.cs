/*
 * Moves the company rule master between the application's configured XML file and an XML file the
 * user picks, using ActionXMLSerializer, with DataStructure.CompanyRuleMasterObject as the
 * in-memory copy that both directions read and overwrite. Export fills the master if it is still
 * null, refuses an empty master, and writes it to the chosen path. Import rereads the master from
 * the configured file and reads the chosen file. It then either adopts the chosen file whole when
 * the master is empty, or asks once and merges or replaces rules company by company, saving the
 * result back to the configured file. DistinctList and DistinctListforAggregation drop later
 * duplicates in place during the merge.
 */
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    class ActionImportExportRepo
    {
        /// <summary>
        /// Shows the save dialog only when the master has content; cancelling the dialog writes
        /// nothing and shows no message.
        /// </summary>
        public void ExportRuleRepo()
        {
            CommonUtil.LoadRules();

            // If the master is still null after LoadRules, it is read from
            // DataStructure.CompanyRuleFileName, with null passed as Load's second argument.
            if (DataStructure.CompanyRuleMasterObject == null)
            {
                DataStructure.CompanyRuleMasterObject = ActionXMLSerializer<CompanyRuleMaster>.Load(DataStructure.CompanyRuleFileName, null);
              
            }

            if (CommonUtil.IsCompanyMasterEmpty(DataStructure.CompanyRuleMasterObject))
            {
                MsgBox.Show(MessageResource.BP02_07_EM11, MessageBoxIcon.Hand);
            }
            else
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "Xml Files(*.xml) | *.xml";
                // The suggested name is the fixed prefix followed by today's day, month and
                // four-digit year joined by hyphens, in the dd-MM-yyyy pattern.
                saveDialog.FileName = "Company_Rule_Master_" + DateTime.Now.ToString("dd-MM-yyyy");
                DialogResult result = saveDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The success message below is shown for any OK result, even when the file
                    // name is empty and nothing is saved.
                    if (saveDialog.FileName != string.Empty)
                    {
                        ActionXMLSerializer<CompanyRuleMaster>.Save(DataStructure.CompanyRuleMasterObject, saveDialog.FileName);
                    }
                    MsgBox.Show(MessageResource.BP02_07_EM02, MessageBoxIcon.Information);
                }
            }

        }

        public void ImportRuleRepo()
        {
            // overwriteExistingRule starts true, so the merge path runs when no registration
            // number is shared, or when the prompt closes with a result other than Yes, No or
            // Cancel.
            bool breakLoop = false, overwriteExistingRule = true;

            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Xml Files(*.xml) | *.xml";
            if ((openDialog.ShowDialog()) == DialogResult.OK)
            {
                // The in-memory master is replaced by a fresh read of the configured file before
                // anything else, so in-memory changes made since the last save are not part of the
                // import; this happens even when the chosen file then fails to load.
                DataStructure.CompanyRuleMasterObject = ActionXMLSerializer<CompanyRuleMaster>.Load(CommonUtil.GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"], null);
                CompanyRuleMaster localRuleMaster = new CompanyRuleMaster();
                localRuleMaster = new CompanyRuleMaster();
                localRuleMaster = ActionXMLSerializer<CompanyRuleMaster>.Load(openDialog.FileName, null);

                // A null result from Load stops the import with a message before anything is
                // saved.
                if (localRuleMaster == null)
                {
                    MsgBox.Show(MessageResource.BP02_07_EM01, MessageBoxIcon.Information);
                    return;
                }

                // With an empty master, the imported object becomes the master and is written to
                // the configured path with no prompt or merge.
                if (CommonUtil.IsCompanyMasterEmpty(DataStructure.CompanyRuleMasterObject))
                {
                    ActionXMLSerializer<CompanyRuleMaster>.Save(localRuleMaster, CommonUtil.GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"]);
                    DataStructure.CompanyRuleMasterObject = localRuleMaster;
                    MsgBox.Show(MessageResource.BP06_10_EM04, MessageBoxIcon.Information);
                    return;
                }

                // Finds the first imported company whose CompanyRegNo also exists in the master
                // and asks once; that single answer then applies to every shared company, and
                // breakLoop ends the outer loop after the inner break.
                foreach (var companyMasterLocal in localRuleMaster.CompanyMaster)
                {
                    if (breakLoop)
                    {
                        break;
                    }

                    foreach (var companyMasterGlobal in DataStructure.CompanyRuleMasterObject.CompanyMaster)
                    {
                        if (companyMasterLocal.CompanyRegNo == companyMasterGlobal.CompanyRegNo)
                        {
                            MessageBoxRuleRepo messageBox = new MessageBoxRuleRepo();
                            messageBox.ShowDialog();
                            // Yes selects the merge path, No selects the replace path, and Cancel
                            // returns before any change is saved.
                            if (messageBox.DialogResult == DialogResult.Yes)
                            {
                                overwriteExistingRule = true;
                            }

                            else if (messageBox.DialogResult == DialogResult.No)
                            {
                                overwriteExistingRule = false;
                            }
                            else if (messageBox.DialogResult == DialogResult.Cancel)
                            {
                                return;
                            }

                            breakLoop = true;
                            break;
                        }
                    }
                }

                // True merges: each shared company keeps its rules and gains the imported ones,
                // and companies found only in the imported file are appended.
                if (overwriteExistingRule)
                {
                    foreach (var companyMasterLocal in localRuleMaster.CompanyMaster)
                    {
                        bool isOldValue = false;
                        for (int j = default(int); j < DataStructure.CompanyRuleMasterObject.CompanyMaster.Count; j++)
                        {
                            if (companyMasterLocal.CompanyRegNo == DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRegNo)
                            {
                                isOldValue = true;
                                // Existing rules go in before imported ones, so where DistinctList
                                // keeps the first rule per ElementName, the master's rule
                                // survives; e.g. existing [Sales] plus imported [Sales, Tax] gives
                                // [Sales, Tax] with the existing Sales.
                                List<CompanyRule> companyRuleList = new List<CompanyRule>();
                                companyRuleList.AddRange(DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRules);
                                List<AggregationRule> aggregationRuleList = new List<AggregationRule>();
                                aggregationRuleList.AddRange(DataStructure.CompanyRuleMasterObject.CompanyMaster[j].AggregationRules);
                                companyRuleList.AddRange(companyMasterLocal.CompanyRules);
                                aggregationRuleList.AddRange(companyMasterLocal.AggregationRules);

                                companyRuleList = DistinctList(companyRuleList);
                                aggregationRuleList = DistinctListforAggregation(aggregationRuleList);
                                #region Delete Duplicate Labels From Rule Repo
                                // Each imported one-to-one rule's ElementName is checked against
                                // the merged aggregation list, and each imported aggregation
                                // rule's ElementName against the merged company rules; each pass
                                // is skipped when the list it checks is empty.
                                if (aggregationRuleList.Count > 0)
                                {
                                    foreach (var item in companyMasterLocal.CompanyRules)
                                    {
                                        CommonUtil.CheckDuplicateRuleAndDelete(aggregationRuleList, item.ElementName, "OneToOne");
                                    }
                                }
                                if (companyRuleList.Count > 0)
                                {
                                    foreach (var item in companyMasterLocal.AggregationRules)
                                    {
                                        CommonUtil.CheckDuplicateRuleAndDelete(companyRuleList, item.ElementName, "Aggregate");

                                    }
                                }

                                #endregion

                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRules = new List<CompanyRule>();
                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRules = companyRuleList;

                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].AggregationRules = new List<AggregationRule>();
                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].AggregationRules = aggregationRuleList;

                                break;
                            }
                        }

                        // An unmatched company is appended as the imported object itself; the
                        // inner loop reads Count on every pass, so a later imported company with
                        // the same CompanyRegNo matches this appended one and merges into it.
                        if (!isOldValue)
                        {
                            DataStructure.CompanyRuleMasterObject.CompanyMaster.Add(companyMasterLocal);
                        }
                    }

                    MsgBox.Show(MessageResource.BP02_07_EM03, MessageBoxIcon.Information);
                }
                else
                {
                    // Replace path: a shared company's two rule lists become the imported
                    // company's list objects themselves, not copies, and unmatched companies are
                    // appended.
                    foreach (var companyMasterLocal in localRuleMaster.CompanyMaster)
                    {
                        bool isOldValue = false;
                        for (int j = default(int); j < DataStructure.CompanyRuleMasterObject.CompanyMaster.Count; j++)
                        {
                            if (companyMasterLocal.CompanyRegNo == DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRegNo)
                            {
                                isOldValue = true;
                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRules = new List<CompanyRule>();
                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].CompanyRules = companyMasterLocal.CompanyRules;

                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].AggregationRules = new List<AggregationRule>();
                                DataStructure.CompanyRuleMasterObject.CompanyMaster[j].AggregationRules = companyMasterLocal.AggregationRules;

                                break;
                            }
                        }

                        if (!isOldValue)
                        {
                            DataStructure.CompanyRuleMasterObject.CompanyMaster.Add(companyMasterLocal);
                        }
                    }

                    MsgBox.Show(MessageResource.BP02_07_EM04, MessageBoxIcon.Information);
                }
                // Both the merge and the replace path end here, writing the updated master to the
                // configured file; the early returns above skip this save.
                ActionXMLSerializer<CompanyRuleMaster>.Save(DataStructure.CompanyRuleMasterObject, CommonUtil.GetApplicationStartupPathConfigurationFolder() + ConfigurationManager.AppSettings["CompanyRuleFileName"]);
            }
        }

        /// <summary>
        /// Removes in place every aggregation rule that repeats an earlier rule's ElementName and
        /// label values, keeping the first; j-- makes the element shifted into slot j be checked
        /// too. The same list object is returned.
        /// </summary>
        private List<AggregationRule> DistinctListforAggregation(List<AggregationRule> agrList)
        {
            for (int i = 0; i < agrList.Count; i++)
            {
                for (int j = i + 1; j < agrList.Count; j++)
                {
                    /*If 2 elements are equal then remove the later occurrence*/
                    if (agrList[i].ElementName == agrList[j].ElementName
                        && IfAggLabelSame(agrList[i].AggregationLabels, agrList[j].AggregationLabels))
                    {
                        agrList.RemoveAt(j);
                        j--;
                    }
                }
            }
            return agrList;
        }

        /// <summary>
        /// Two label lists count as the same when their counts match and each Value in the first
        /// occurs somewhere in the second, with order ignored; e.g. values [A, B] and [B, A] give
        /// true, [A, B] and [A, C] give false, and two empty lists give true.
        /// </summary>
        private bool IfAggLabelSame(List<AggregationLabel> list, List<AggregationLabel> list_2)
        {
            bool flag = true;
            /*If both list mismatch in count then return false*/
            if (list.Count != list_2.Count)
            {
                return false;
            }
            /*If label value mismatch in any one of its alabel out of its count then return false*/
            foreach (var l in list)
            {
                flag = false;
                foreach (var l2 in list_2)
                {
                    if (l2.Value == l.Value)
                    {
                        flag = true;
                    }
                }
                if (!flag)
                {
                    return false;
                }
            }
            return flag;
        }


        /// <summary>
        /// Compares position by position with string ==, which is ordinal and case-sensitive;
        /// different counts give false, and two empty lists skip the loop and give true.
        /// </summary>
        public bool CompareLists2(List<string> list1, List<string> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }
            else if (!(list1.Count == default(int)) && !(list2.Count == default(int)))
            {
                for (int i = default(int); i < list1.Count; i++)
                {
                    if (list1[i] != list2[i])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps the first CompanyRule for each ElementName (case-sensitive) and removes later ones
        /// from the given list itself, which is also returned; e.g. [A, B, A] becomes [A, B].
        /// </summary>
        public List<CompanyRule> DistinctList(List<CompanyRule> cList)
        {
            for (int i = 0; i < cList.Count; i++)
            {
                for (int j = i + 1; j < cList.Count; j++)
                {
                    /*If 2 elements are equal then remove the later occurrence*/
                    if (cList[i].ElementName == cList[j].ElementName)
                    {
                        cList.RemoveAt(j);
                        j--;
                    }
                }
            }
            return cList;
        }
    }
}
