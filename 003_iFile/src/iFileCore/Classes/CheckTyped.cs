/*
 * Plain data holder for a list of primary ids, a dimension name and a check-type string. The
 * constructor creates the id list empty, so callers can add to it straight away.
 */
using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class CheckTyped
    {
        #region PROPERTIES
        /// <summary>
        /// Each of these string constants has its own name as its value.
        /// </summary>
        public const String TotalForTyped = "TotalForTyped";
        public const String TypedForTotal = "TypedForTotal";

        public const String TypedAlternate = "TypedAlternate";
        public const String CalculateTypedTotal = "CalculateTypedTotal";

        public const String CheckAtleastOneTyped = "CheckAtleastOneTyped";

        public List<string> PrimaryIds { get; set; }
        public string DimensionName { get; set; }
        public string TypeOfCheckTyped { get; set; }
        #endregion PROPERTIES

        public CheckTyped()
        {
            PrimaryIds = new List<string>();
        }
    }
}
