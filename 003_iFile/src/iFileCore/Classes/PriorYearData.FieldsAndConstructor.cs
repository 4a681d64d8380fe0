using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        private LayoutEditorBL lytBl;
        private PriorYearDataHelper pydh;
        private CustomDateEditor cde;
        private GroupCompanyEditor gce;
        private SerialToNotesBL srNoteBl;

        /// <summary>The filing information values of the workbook, by element id.</summary>
        private Dictionary<string, string> lstFileInfo;

        /// <summary>The serial-to-note document read with the instance.</summary>
        private XDocument serialXmlDoc;

        /// <summary>Cell address (column and row) to the defined name of that cell.</summary>
        private Dictionary<string, string> ColRowRangeNames;

        /// <summary>The folder the customised data files are read from.</summary>
        private string Directorypath;

        /// <summary>The tuple relations read from a tuple layout's relation row.</summary>
        private List<string> relList;

        /// <summary>The row the next tuple instance is written to.</summary>
        private int tplRow;

        /// <summary>Converts instance amounts to the template's global scale; 1 while they match.</summary>
        private double AdjustmentScale;

        private List<ScaleDetails> m_scales;

        /// <summary>
        /// Whether the user was already asked to overwrite filled cells in this import, and the
        /// answer.
        /// </summary>
        private bool ask;
        private bool overrideValue;

        /// <summary>Set while data moves from the minimum view of a sheet to its full view.</summary>
        private bool IsMintoFull;

        /// <summary>
        /// The ImportPriorYear application setting: every import is handled as a prior-year
        /// import.
        /// </summary>
        private bool ImportPriorYear;

        public PriorYearData()
        {
            txm = new TaxonomyManaging();
            shtBl = new SheetEditorBL();
            lytBl = new LayoutEditorBL();
            pydh = new PriorYearDataHelper();
            cde = new CustomDateEditor();
            gce = new GroupCompanyEditor();
            srNoteBl = new SerialToNotesBL();
            relList = new List<string>();
            m_scales = ScaleDetails.GetScales();
            AdjustmentScale = 1;

            // Instance dates are written as yyyy-MM-dd.
            dtfi = new DateTimeFormatInfo();
            dtfi.DateSeparator = "-";
            dtfi.ShortDatePattern = "yyyy-MM-dd";

            bool importPriorYear;
            ImportPriorYear = bool.TryParse(ConfigurationManager.AppSettings["ImportPriorYear"], out importPriorYear) && importPriorYear;
        }
    }
}
