/*
 * Finds tags that carry more than one distinct company label across all tables of a DataSet, shows
 * them in FrmAutoTagDuplicateLabel, and deletes from that same DataSet the rows whose label the
 * user left unchecked. SetDatastoreObject groups rows by their Tags value, fills
 * BindToDatagridList with the conflicting groups, and then calls BindDatastoreObject, which shows
 * the grid and prunes the rows. CheckNormalOrAggrValue is the label comparison for both the
 * grouping and the pruning; it ignores case, outer whitespace and blank pipe-separated parts. The
 * DataSet is changed in place, so the caller sees the pruned rows.
 */
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public class ActionRemoveDuplicateLabelautoTag
    {
        /// <summary>
        /// Null until SetDatastoreObject runs; it then holds every entry of each tag with at least
        /// two distinct labels, and after OK in the form it is replaced by the grid's DataSource.
        /// </summary>
        public List<RemoveDuplicateLabelAutoTag> BindToDatagridList = null;


        /// <summary>
        /// Every table in labelDataset needs Tags, LineItems, ELRName and PreferredLabel columns,
        /// since each row is read by those names.
        /// </summary>
        public void SetDatastoreObject(DataSet labelDataset)
        {
            BindToDatagridList = new List<RemoveDuplicateLabelAutoTag>();
            RemoveDuplicateLabelAutoTag addableTagObject;
            Dictionary<string, List<RemoveDuplicateLabelAutoTag>> labelDictionary = new Dictionary<string, List<RemoveDuplicateLabelAutoTag>>();
            foreach (DataTable dataTable in labelDataset.Tables)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    string tag = string.Empty;
                    string companyLabel = Convert.ToString(dataRow["LineItems"]);
                    tag = Convert.ToString(dataRow["Tags"]);
                    // Rows with an empty tag or a blank LineItems value are left out of the
                    // grouping.
                    if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(companyLabel)
                        && !string.IsNullOrEmpty(companyLabel.Trim())
                          )
                    {
                        // Within one tag, a row is only added when no stored label matches it;
                        // e.g. for tag T after "sales|costs", the LineItems value "Sales| Costs"
                        // counts as the same and is skipped, while "Revenue" is added as a second
                        // label.
                        if (labelDictionary.ContainsKey(tag))
                        {
                            if (!labelDictionary[tag].Exists(lab => lab.CompanyLabel.ToLower().Equals(companyLabel.ToLower())
                            || CheckNormalOrAggrValue(lab.CompanyLabel, companyLabel)))
                            {
                                addableTagObject = new RemoveDuplicateLabelAutoTag();
                                addableTagObject.ELRName = dataRow["ELRName"].ToString();
                                addableTagObject.Elementlabel = dataRow["PreferredLabel"].ToString();
                                addableTagObject.CompanyLabel = dataRow["LineItems"].ToString();
                                addableTagObject.ElementID = dataRow["Tags"].ToString();
                                // Asterisks are stripped from the preferred label shown in the
                                // grid; the other fields keep the raw row text.
                                addableTagObject.Elementlabel = addableTagObject.Elementlabel.Replace("*", "");
                                labelDictionary[tag].Add(addableTagObject);
                            }
                        }
                        else
                        {
                            addableTagObject = new RemoveDuplicateLabelAutoTag();
                            addableTagObject.ELRName = dataRow["ELRName"].ToString();
                            addableTagObject.Elementlabel = dataRow["PreferredLabel"].ToString();
                            addableTagObject.CompanyLabel = dataRow["LineItems"].ToString();
                            addableTagObject.ElementID = dataRow["Tags"].ToString();
                            addableTagObject.Elementlabel = addableTagObject.Elementlabel.Replace("*", "");
                            labelDictionary.Add(tag, new List<RemoveDuplicateLabelAutoTag>()
                            {
                              addableTagObject
                            });
                        }
                    }
                }

            }
            // Only tags with two or more distinct labels reach the grid; a tag seen once, or only
            // with repeats of one label, is dropped.
            foreach (var labelKey in labelDictionary.Keys)
            {
                if (labelDictionary[labelKey].Count > 1)
                {
                    BindToDatagridList.AddRange(labelDictionary[labelKey]);
                }
            }
            // With no conflicting tag the list is empty, and BindDatastoreObject returns without
            // showing a form or changing the DataSet.
            BindDatastoreObject(labelDataset);
        }
        /// <summary>
        /// To Bind CompanyLabel with Element Label,Element,ELR OBject
        /// </summary>
        public void BindDatastoreObject(DataSet ds)
        {
            if (BindToDatagridList != null && !(BindToDatagridList.Count == 0))
            {
                FrmAutoTagDuplicateLabel frmAutoTagDuplicateLabel = new FrmAutoTagDuplicateLabel();
                frmAutoTagDuplicateLabel.dataGrdViewSelectLabel.DataSource = BindToDatagridList;
                DialogResult dialogResult = frmAutoTagDuplicateLabel.ShowDialog();
                // Any result other than OK leaves the DataSet untouched; after OK, if the grid's
                // DataSource is no longer a list of this type, the cast yields null and nothing is
                // removed.
                if (dialogResult == DialogResult.OK)
                {
                    BindToDatagridList = frmAutoTagDuplicateLabel.dataGrdViewSelectLabel.DataSource as List<RemoveDuplicateLabelAutoTag>;
                    if (BindToDatagridList != null && BindToDatagridList.Count > 0)
                    {
                        // The first pass only collects rows: a row is marked when an unchecked
                        // entry has the row's exact Tags value as ElementID and a matching label.
                        // So a label left unchecked loses every row carrying it under that tag, in
                        // every table.
                        List<DataRow> rowsToBeRemoved = new List<DataRow>();
                        for (int num = 0; num < ds.Tables.Count; num++)
                        {
                            for (int j = ds.Tables[num].Rows.Count - 1; j >= 0; j--)
                            {
                                string tag = ds.Tables[num].Rows[j]["Tags"].ToString();
                                string LineItems = ds.Tables[num].Rows[j]["LineItems"].ToString();
                                for (int index = BindToDatagridList.Count - 1; index >= 0; index--)
                                {
                                    if (!BindToDatagridList[index].IsChecked &&
                                        tag == BindToDatagridList[index].ElementID
                                        && CheckNormalOrAggrValue(LineItems, BindToDatagridList[index].CompanyLabel))
                                    {
                                        if (!rowsToBeRemoved.Contains(ds.Tables[num].Rows[j]))
                                        {
                                            rowsToBeRemoved.Add(ds.Tables[num].Rows[j]);
                                        }
                                    }
                                }
                            }

                        }
                        // The second pass removes each collected row from its table by comparing
                        // row references; after a removal j restarts from the new last row, and
                        // the bounds check skips a stale j. Any exception from a comparison or
                        // removal is caught and ignored, and the scan goes on.
                        for (int num = 0; num < ds.Tables.Count; num++)
                        {
                            for (int j = ds.Tables[num].Rows.Count - 1; j >= 0; j--)
                            {
                                foreach (var row in rowsToBeRemoved)
                                {
                                    try
                                    {
                                        if (j < 0 || ds.Tables[num].Rows.Count <= j || !ds.Tables[num].Rows[j].Equals(row))
                                            continue;
                                        ds.Tables[num].Rows.Remove(row);
                                        j = ds.Tables[num].Rows.Count - 1;
                                    }
                                    catch
                                    { }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the labels are equal ignoring case after normalising: outer whitespace
        /// and one leading and one trailing pipe are dropped, and the pipe-separated parts are
        /// trimmed with blank ones removed. E.g. " | Sales || Costs | " and "sales|costs" both
        /// become sales|costs and match. A null argument throws at Trim.
        /// </summary>
        private bool CheckNormalOrAggrValue(string companyLabel, string addedItem)
        {
            companyLabel = companyLabel.Trim();
            if (companyLabel.StartsWith("|"))
            {
                companyLabel = companyLabel.Substring(1);
            }
            if (companyLabel.EndsWith("|"))
            {
                companyLabel = companyLabel.Substring(0, companyLabel.Length - 1);
            }

            if (companyLabel.IndexOf("|") >= 0)
            {
                StringBuilder bui = new StringBuilder();
                string[] arr = companyLabel.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in arr)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                    {
                        bui.Append(item.Trim());
                        bui.Append("|");
                    }
                }
                companyLabel = bui.ToString();
                if (companyLabel.EndsWith("|"))
                {
                    companyLabel = companyLabel.Substring(0, companyLabel.Length - 1);
                }
            }


            addedItem = addedItem.Trim();
            if (addedItem.StartsWith("|"))
            {
                addedItem = addedItem.Substring(1);
            }
            if (addedItem.EndsWith("|"))
            {
                addedItem = addedItem.Substring(0, addedItem.Length - 1);
            }

            // addedItem's parts are only rebuilt when the normalised companyLabel still contains a
            // pipe; otherwise addedItem gets just the trim and outer-pipe removal. E.g.
            // companyLabel "Sales" against "Sales | " compares sales with "sales " and gives
            // false.
            if (companyLabel.IndexOf("|") >= 0)
            {
                StringBuilder bui = new StringBuilder();
                string[] arr = addedItem.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in arr)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                    {
                        // Parts are appended trimmed, like companyLabel, so inner spaces
                        // around pipes in addedItem do not count.
                        bui.Append(item.Trim());
                        bui.Append("|");
                    }
                }
                addedItem = bui.ToString();
                if (addedItem.EndsWith("|"))
                {
                    addedItem = addedItem.Substring(0, addedItem.Length - 1);
                }
            }

            return companyLabel.ToLower().Equals(addedItem.ToLower()) ? true : false;
        }

        public List<RemoveDuplicateLabelAutoTag> lstDuplicateTag;

        public List<RemoveDuplicateLabelAutoTag> TagList;
    }
}
