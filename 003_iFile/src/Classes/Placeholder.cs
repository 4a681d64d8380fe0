/*
 * Describes one tagged placeholder region on a sheet and supplies lookups keyed by its tag. The
 * region is a tag id (PlaceholderId) with a start and end column held as strings and a start and
 * end row held as integers. CheckPlaceholderSetting checks the shape of that range. The static
 * helpers map a tag string to a lock flag, a form colour, an Excel colour index, display labels,
 * whether the tag may repeat in a layout region, and its global counterpart. The StartCol setter
 * reads PlaceholderId, so the tag must be assigned before the start column for the table
 * adjustment to take effect.
 */
using System;
using System.Drawing;

namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// Backing field for StartCol. It stays null until the setter runs, and the getter returns
        /// whatever the setter stored.
        /// </summary>
        private string _StCol = null;
        /// <summary>
        /// If we call "A" as StartCol for a table, it will mean we got label at col "A". But we want to track numbers, So substract it for Table by 1.
        /// Which menas import will start at col B or one = A+1
        /// </summary>
        public string StartCol
        {
            get
            {
                return _StCol;
            }
            set
            {
                // The shift is applied only if PlaceholderId already equals "#TABLE#" at the
                // moment of assignment; setting the tag afterwards leaves the column unshifted.
                // Each assignment shifts the value it is given, so reading StartCol and writing it
                // back on a table steps the column down a second time. The value goes through Asc,
                // is reduced by one, and is turned back into a string with Chr.
                if (PlaceholderId == "#TABLE#")
                    _StCol = ExtensionMethods.Chr(ExtensionMethods.Asc(value) - 1);
                else
                    _StCol = value;
            }
        }
        private string _EndCol;
        public string EndCol { get { return _EndCol; } set { _EndCol = value; } }
        private int _StartRow;
        public int StartRow { get { return _StartRow; } set { _StartRow = value; } }
        private int _EndRow;
        public int EndRow { get { return _EndRow; } set { _EndRow = value; } }
        private string _PlaceholderId;
        public string PlaceholderId { get { return _PlaceholderId; } set { _PlaceholderId = value; } }
        private bool _Precedence;
        /// <summary>
        /// Marks the placeholder whose value wins when more than one applies
        /// </summary>
        public bool Precedence { get { return _Precedence; } set { _Precedence = value; } }
        /// <summary>
        /// Accepts only a single row, a single column or a single cell, with the start not after
        /// the end. For example, A1:C3 fails the first test because both rows and columns differ,
        /// A1:A5 passes, and C2:A2 fails the column-order test. For a table, StartCol has already
        /// been shifted by its setter, so the check sees the shifted column.
        /// </summary>
        public bool CheckPlaceholderSetting()
        {
            // Columns are compared as whole strings here, while the ordering test further down
            // compares their Asc values instead.
            if (StartRow != EndRow && StartCol != EndCol)
            {
                return false;
            }
            else if (StartRow > EndRow)
            {
                return false;
            }
            else if (ExtensionMethods.Asc(StartCol) > ExtensionMethods.Asc(EndCol))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for exactly seven tags: #DOM#, #GLDOM#, #PRIM#, #SERIAL#, #PRMUSRLBL#,
        /// #DIMUSRLBL# and #CustPlc#. Every other value, including an unlisted tag or a null
        /// PlaceholderId, reaches default and yields false. Matching is exact and case-sensitive.
        /// </summary>
        public bool GetLocked()
        {
            switch (PlaceholderId)
            {
                case "#DOM#":
                    return true;
                case "#DYNDOM#":
                    return false;
                case "#ENDT#":
                    return false;
                case "#EXTDOM#":
                    return false;
                case "#GLDOM#":
                    return true;
                case "#GLENDT#":
                    return false;
                case "#GLSCL#":
                    return false;
                case "#GLSTDT#":
                    return false;
                case "#GLUN#":
                    return false;
                case "#PRIM#":
                    return true;
                case "#SCL#":
                    return false;
                case "#STDT#":
                    return false;
                case "#TABLE#":
                    return false;
                case "#UN#":
                    return false;
                case "#SERIAL#":
                    return true;
                case "#PRMUSRLBL#":
                    return true;
                case "#DIMUSRLBL#":
                    return true;
                case "#CustPlc#":
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Used for Form UI, for background color of the controls.
        /// </summary>
        public static Color GetColorForForm(string placeholderId)
        {
            // Tags with no case here, such as #SERIAL#, #PRMUSRLBL#, #DIMUSRLBL# and #LINENUMBER#,
            // fall through to Gray. Several tags share a colour, so the colour alone does not
            // identify the tag.
            switch (placeholderId)
            {
                case "#DOM#":
                    return Color.DarkBlue;
                case "#DYNDOM#":
                    return Color.LightGreen;
                case "#ENDT#":
                    return Color.LightYellow;
                case "#EXTDOM#":
                    return Color.LightGreen;
                case "#GLDOM#":
                    return Color.DarkBlue;
                case "#GLENDT#":
                    return Color.LightYellow;
                case "#GLSCL#":
                    return Color.DarkKhaki;
                case "#GLSTDT#":
                    return Color.LightYellow;
                case "#GLUN#":
                    return Color.DarkKhaki;
                case "#PRIM#":
                    return Color.LightBlue;
                case "#SCL#":
                    return Color.DarkKhaki;
                case "#STDT#":
                    return Color.LightYellow;
                case "#TABLE#":
                    return Color.White;
                case "#UN#":
                    return Color.DarkKhaki;
                case "#CustPlc#":
                    return Color.Silver;
                default:
                    return Color.Gray;
            }
        }
        /// <summary>
        /// Used for Excel, for background color on the cell.
        /// </summary>
        public static Int32 GetColorForExcel(string placeholderId)
        {
            // Returns an integer colour index rather than a Color, and 0 for any unlisted tag.
            // This list covers tags the form mapping lacks, such as #SERIAL#, #LINENUMBER# and
            // #TYPDIM#, so the two switches must be edited separately when a tag is added.
            switch (placeholderId)
            {
                case "#DOM#":
                    return 40;
                case "#DYNDOM#":
                    return 35;
                case "#ENDT#":
                    return 36;
                case "#EXTDOM#":
                    return 35;
                case "#GLDOM#":
                    return 49;
                case "#GLENDT#":
                    return 36;
                case "#GLSCL#":
                    return 12;
                case "#GLSTDT#":
                    return 36;
                case "#GLUN#":
                    return 12;
                case "#PRIM#":
                    return 35;
                case "#SCL#":
                    return 20;
                case "#STDT#":
                    return 36;
                case "#TABLE#":
                    return 2;
                case "#UN#":
                    return 20;
                case "#SERIAL#":
                    return 24;
                case "#CustPlc#":
                    return 15;
                case "#LINENUMBER#":
                    return 15;
                case "#TYPDIM#":
                    return 42;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gives singular labels and returns an empty string for unlisted tags, which here include
        /// #PRIM#, #CustPlc# and #SERIAL#. #SERIALTONOTES# has a label only in this method.
        /// #PRMUSRLBL# and #DIMUSRLBL# share the same text.
        /// </summary>
        public static string GetLabelForExcel(string placeholderid)
        {
            switch (placeholderid)
            {
                case "#DOM#":
                    return "Domain";
                case "#DYNDOM#":
                    return "Select Domain";
                case "#EXTDOM#":
                    return "Enter Domain";
                case "#ENDT#":
                    return "End Date";
                case "#GLDOM#":
                    return "Layout Domain";
                case "#GLENDT#":
                    return "Layout End Date";
                case "#GLSCL#":
                    return "Layout Scale";
                case "#GLSTDT#":
                    return "Layout Start Date";
                case "#GLUN#":
                    return "Layout Unit";
                case "#SCL#":
                    return "Scale";
                case "#STDT#":
                    return "Start Date";
                case "#TABLE#":
                    return "Table";
                case "#UN#":
                    return "Unit";
                case "#SERIALTONOTES#":
                    return "Serial to notes";
                case "#PRMUSRLBL#":
                    return "Company Label";
                case "#DIMUSRLBL#":
                    return "Company Label";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Gives plural labels. Each global tag returns the same text as its local counterpart, for
        /// example #GLDOM# and #DOM# both give "Domains", so the label cannot tell them apart.
        /// #TABLE# and any unlisted tag give an empty string.
        /// </summary>
        public static string GetLabelForForm(string placeholderId)
        {
            switch (placeholderId)
            {
                case "#DOM#":
                    return "Domains";
                case "#DYNDOM#":
                    return "Dynamic Domains";
                case "#ENDT#":
                    return "End Dates";
                case "#EXTDOM#":
                    return "Extensible Domains";
                case "#GLDOM#":
                    return "Domains";
                case "#GLENDT#":
                    return "End Dates";
                case "#GLSCL#":
                    return "Scales";
                case "#GLSTDT#":
                    return "Start Dates";
                case "#GLUN#":
                    return "Units";
                case "#PRIM#":
                    return "Primary Items";
                case "#SCL#":
                    return "Scales";
                case "#STDT#":
                    return "Start Dates";
                case "#UN#":
                    return "Units";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Exactly five tags may appear more than once in a layout region. Any other value,
        /// including null, returns false.
        /// </summary>
        public static bool CanPlaceholderMultiOccurInLayoutRegion(string plcId)
        {
            if (plcId == "#DOM#"
                || plcId == "#DYNDOM#"
                || plcId == "#EXTDOM#"
                || plcId == "#GLDOM#"
                || plcId == "#CustPlc#")
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Maps each of five local tags to its global form, for example "#SCL#" to "#GLSCL#". Any
        /// other input returns null, including tags that are already global and #DYNDOM#, #EXTDOM#
        /// and #PRIM#. Callers must therefore handle null, and there is no reverse mapping here.
        /// </summary>
        public static String GetGlobalPlaceholderId(string plcId)
        {
            switch(plcId)
            {
                case "#DOM#":
                    return "#GLDOM#";
                case "#ENDT#":
                    return "#GLENDT#";
                case "#SCL#":
                    return "#GLSCL#";
                case "#STDT#":
                    return "#GLSTDT#";
                case "#UN#":
                    return "#GLUN#";
            }

            return null;
        }
    }
}
