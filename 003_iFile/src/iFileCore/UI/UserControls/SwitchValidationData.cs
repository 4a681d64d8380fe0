/*
 * Holds an object, a type string and a list of errors to display, along with string constants
 * whose values equal their own names.
 */
using iFile.iFileCore.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.iFileCore.UI.UserControls
{
    public class SwitchValidationData
    {
        public object DataForSwitch = null;
        public string Type = null;
        /// <summary>
        /// Starts as null rather than an empty list, so callers must check it before iterating.
        /// </summary>
        public List<ErrorsToDisplay> ErrsToDisp = null;
        public const string ErrScopingStatementSwitch = "ErrScopingStatementSwitch";
        public const string ErrScopingTaxonomySwitch = "ErrScopingTaxonomySwitch";
        public const string ErrScopingNatureSwitch = "ErrScopingNatureSwitch";
        public const string ErrMinViewLinkSwitch = "ErrMinViewLinkSwitch";
        public const string ErrMinViewWindowSwitch = "ErrMinViewWindowSwitch";
        public const string ErrMigrationSwitch = "ErrMigrationSwitch";
    }
}
