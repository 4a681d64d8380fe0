using System;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;

namespace iFile
{
    public sealed partial class ThisWorkbook
    {
        /// <summary>
        /// Loads the application settings into the common DataStructure class: the company and
        /// synonym rule files, the label delimiters and the allowed character difference used by
        /// auto tagging. Then subscribes the workbook events.
        /// </summary>
        private void LoadApplicationSettings()
        {
            CommonUtil.LoadRules();

            DataStructure.DelimitersForLabelSplitCheck = CommonData.LoadDelimiters();

            int ignoreCharacterDifferenceOf;
            if (int.TryParse(CommonData.IgnoreCharacterDifference, out ignoreCharacterDifferenceOf))
            {
                DataStructure.IgnoreCharacterDifferenceOf = ignoreCharacterDifferenceOf;
            }

            LoadEvents();
        }
    }
}
