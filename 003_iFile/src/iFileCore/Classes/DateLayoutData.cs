using System;
using System.Collections.Generic;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// A period (start and end date; an instant has only the end date) with the elements
    /// reported for it.
    /// </summary>
    public class DateValue
    {
        public DateValue()
        {
            Elements = new List<string>();
        }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsCompany { get; set; }
        public bool IsRestated { get; set; }
        public List<string> Elements { get; set; }

        /// <summary>
        /// "start@end" in dd/MM/yyyy (start empty for an instant), followed by "@Company" for
        /// company (separate) dates, so that each period gives one key.
        /// </summary>
        public string GetDateString()
        {
            string start = StartDate == DateTime.MinValue ? string.Empty : StartDate.ToString("dd/MM/yyyy");
            return start + "@" + EndDate.ToString("dd/MM/yyyy") + (IsCompany ? "@Company" : string.Empty);
        }
    }

    /// <summary>
    /// A date column of a layout as kept in LayoutProperty.xml: "start@end", restated, custom.
    /// </summary>
    public class DatesAttribute
    {
        public string strDate { get; set; }
        public bool IsRestated { get; set; }
        public bool IsCustomDate { get; set; }
    }

    /// <summary>
    /// The current and previous period of a template.
    /// </summary>
    public class GroupDate
    {
        public DateTime CurrentStartDate { get; set; }
        public DateTime CurrentEndDate { get; set; }
        public DateTime PreviousStartDate { get; set; }
        public DateTime PreviousEndDate { get; set; }
    }

    /// <summary>
    /// The template's periods used when imported data is put into the layouts.
    /// </summary>
    public class TemplateDateInfo
    {
        public DateTime CurrentStartDate { get; set; }
        public DateTime CurrentEndDate { get; set; }
        public DateTime PreviousStartDate { get; set; }
        public DateTime PreviousEndDate { get; set; }
        public DateTime Prev2PrevStartDate { get; set; }
        public DateTime Prev2PrevEndDate { get; set; }
    }

    /// <summary>
    /// What a layout holds besides its data (dates, domains, hidden columns), kept when the
    /// view is switched and written to LayoutProperty.xml.
    /// </summary>
    public class LayoutCustomProperties
    {
        public int lytIndex { get; set; }
        public string lytID { get; set; }
        public bool IsRoot { get; set; }
        public string hycName { get; set; }
        public bool IsConsolidated { get; set; }
        public bool IsSkip { get; set; }
        public bool IsShowCompCol { get; set; }
        public bool IsShowSrnoteCol { get; set; }
        public List<DatesAttribute> groupDates { get; set; }
        public List<DatesAttribute> compDates { get; set; }
        public string lytDimPos { get; set; }
        public List<string> domTags { get; set; }
        public Dictionary<string, List<string>> domArcs { get; set; }
    }

    /// <summary>
    /// Arguments of the import of data from an instance into the template.
    /// </summary>
    public class ImportPriorYearArgs
    {
        public InstanceData insd { get; set; }
        public bool flagImportAll { get; set; }
        public bool flagImportPrior { get; set; }
        public List<string> sheetsForData { get; set; }
        public List<string> sheetsForCompanyLabel { get; set; }
        public GroupDate OldTemplateDate { get; set; }
        public GroupDate NewTemplateDate { get; set; }
    }

    /// <summary>
    /// Arguments of the import of the customized (CSV) data of a filing folder.
    /// </summary>
    public class ImportCustomizedDataArgs
    {
        public string DirectoryPath { get; set; }
        public bool flagImportAll { get; set; }
    }

    /// <summary>
    /// Which attributes (date, custom date, restated, consolidated) an extended link allows
    /// (NoAttributes XML).
    /// </summary>
    public class NoAttributes
    {
        public string extededLink { get; set; }
        public bool IsDate { get; set; }
        public bool IsCustomdate { get; set; }
        public bool IsRestated { get; set; }
        public bool IsConsolidated { get; set; }
    }

    /// <summary>
    /// A row of the list of sheets that need the full view.
    /// </summary>
    public class GridCheck
    {
        public int id { get; set; }
        public TableXmlSheet shtx { get; set; }
        public string SheetName { get; set; }
        public bool Check { get; set; }
    }

    /// <summary>
    /// A row of the switch view grid: the sheet and the view it is in.
    /// </summary>
    public class GridCheckForSwitchView
    {
        public TableXmlSheet shtx { get; set; }
        public string SheetName { get; set; }
        public bool CheckFullView { get; set; }
        public bool CheckMinView { get; set; }
    }

    /// <summary>
    /// The restated periods (dd/MM/yyyy) of a layout and the contexts they were reported in.
    /// </summary>
    public class RestatementInfo
    {
        public List<InstanceContext> ContextInfo { get; set; }
        public List<Period> RestatedDates { get; set; }

        public class Period
        {
            public string StartDate { get; set; }
            public string EndDate { get; set; }
        }
    }
}
