/*
 * Decides whether a row may be added to a typed dimension table, using TypedDimValidation rules
 * keyed by sheet and layout name. IsAllowAddRow refreshes CommonData.RulesForTypDim from
 * GetValidationRulesForTypedDim and then applies the first rule that matches.
 */
using System;
using System.Collections.Generic;
using iFile.Classes;

namespace iFile.Template_Specific_Data
{
     class ValidationForTypedDim
    {
        /// <summary>
        /// Returns a newly built list on each call; IsAllowAddRow stores it in
        /// CommonData.RulesForTypDim, replacing any earlier rules.
        /// </summary>
        public List<TypedDimValidation> GetValidationRulesForTypedDim()
        {
            List<TypedDimValidation> lstTypedDimension = new List<TypedDimValidation>();
            return lstTypedDimension;
        }
        /// <summary>
        /// The first rule matching both names decides. If AllowAddRow is false, the row is refused.
        /// If NoOfRow is blank, the row is allowed with no limit. Otherwise the limit is copied to
        /// NoOfRowsAllowed and the row is allowed only while the table has fewer rows than that: a
        /// limit of "5" gives true with 4 rows and false with 5. If no rule matches, the row is
        /// allowed and NoOfRowsAllowed keeps its incoming value.
        /// </summary>
        public bool IsAllowAddRow(string SheetName, string LayoutName, int NoRowsInTable, ref int NoOfRowsAllowed)
        {
            CommonData.RulesForTypDim = GetValidationRulesForTypedDim();
            foreach (var val in  CommonData.RulesForTypDim)
            {
                if (SheetName == val.SheetName && LayoutName == val.LayoutName)
                {
                    if (val.AllowAddRow)
                    {
                        if (!string.IsNullOrEmpty(val.NoOfRow))
                        {
                            // If NoOfRow is not numeric, Convert.ToInt32 throws a FormatException,
                            // which passes up to the caller.
                            NoOfRowsAllowed = Convert.ToInt32(val.NoOfRow);
                            if (Convert.ToInt32(val.NoOfRow) > NoRowsInTable)
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            return true;
                        }
                        
                    }
                    else
                        return false;
                }
            }

            return true;
        }
    }

    public class TypedDimValidation
    {
        public string SheetName { get; set; }

        public string LayoutName { get; set; }

        public bool AllowAddRow { get; set; }

        /// <summary>
        /// The maximum row count, kept as text; a blank value means there is no limit.
        /// </summary>
        public string NoOfRow { get; set; }
    }
}
