/*
 * Reads name and code lists from an XML document and converts numeric character entities in them,
 * and holds plain version data. It also works out dependent taxonomy domains and the worksheet
 * rows where typed-dimension rows go. It fills Excel cells with master data, domain strings and
 * parent-child formulas. Much of it reads shared static lists on CommonData, which must be loaded
 * before these methods run. The two XML readers swallow errors and return what they built so far.
 * The worksheet and taxonomy methods rethrow the errors they catch.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.IO.Compression;
using System.Windows.Forms;
using TaxonomyLoader;


using System.Security.Cryptography;
using iFile;
using iFile.Classes;
using iFile.Project.FormA;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace ZenvaNia.Classes
{
    #region Classes
    /// <summary>
    /// Class to handle Primary dealer related methods
    /// </summary>
    public class PrimaryDealers
    {
        #region Properties
        private string _primDealName;
        /// <summary>
        /// Primary Dealer Name
        /// </summary>
        public string PrimDealName
        {
            get { return _primDealName; }
            set { _primDealName = value; }
        }
        private string _primDealCode;
        /// <summary>
        /// Primary dealer Code
        /// </summary>
        public string PrimDealCode
        {
            get { return _primDealCode; }
            set { _primDealCode = value; }
        }
        #endregion Properties
        
        #region Methods
        
        #region GetPrimaryDealersFromXML
        /// <summary>
        /// Retrieve Primary dealers from XML
        /// </summary>
        public List<PrimaryDealers> GetPrimaryDealersFromXML()
        {
            // Any exception stops the walk and the method returns the entries built up to that
            // point. A null document gives an empty list. A Details element without a Name or Code
            // attribute throws a NullReferenceException, which is then swallowed.
            List<PrimaryDealers> lst = new List<PrimaryDealers>();
            try
            {
                XDocument purDoc = CommonData.GetXml("PrimaryDealers");
                if (purDoc != null)
                {
                    // On an XDocument, Elements yields only the root element, so the root must be
                    // PrimaryReturnDetails. Dealers are read from the path
                    // PrimaryReturnDetails/PrimaryDetails/Details.
                    foreach (XElement PurReturnDet in purDoc.Elements("PrimaryReturnDetails"))
                    {
                        foreach (XElement Primaryxl in PurReturnDet.Elements("PrimaryDetails"))
                        {
                            foreach (XElement Det in Primaryxl.Elements("Details"))
                            {
                                PrimaryDealers dets = new PrimaryDealers();
                                // HtmlDecode runs first and PlaceHtmlEntities second, so text
                                // encoded twice is fully resolved. For example, "&amp;#233;"
                                // decodes to "&#233;", which then becomes 'é'.
                                string name = HttpUtility.HtmlDecode(Det.Attribute("Name").Value);
                                dets.PrimDealName = PlaceHtmlEntities(name);
                                dets.PrimDealCode = Det.Attribute("Code").Value;

                                lst.Add(dets);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lst;
        }
        #endregion GetPrimaryDealersFromXML

        #region GetReturnDetailsFromXMLForPrimaryDealer
        /// <summary>
        /// Retrieve return details from XML
        /// </summary>
        public List<ReturnDetails> GetReturnDetailsFromXMLForPrimaryDealer()
        {
            List<ReturnDetails> lst = new List<ReturnDetails>();
            try
            {
                // Reads the same "PrimaryDealers" document as GetPrimaryDealersFromXML, but walks
                // the ReturnDetails/Return branch. Its names get the same two-step decoding.
                XDocument purDoc = CommonData.GetXml("PrimaryDealers");
                if (purDoc != null)
                {
                    foreach (XElement PurReturnDet in purDoc.Elements("PrimaryReturnDetails"))
                    {
                        foreach (XElement Primaryxl in PurReturnDet.Elements("ReturnDetails"))
                        {
                            foreach (XElement Det in Primaryxl.Elements("Return"))
                            {
                                ReturnDetails dets = new ReturnDetails();
                                string name = HttpUtility.HtmlDecode(Det.Attribute("Name").Value);
                                dets.ReturnName = PlaceHtmlEntities(name);
                                dets.ReturnCode = Det.Attribute("Code").Value;

                                lst.Add(dets);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lst;
        }
        #endregion GetReturnDetailsFromXMLForPrimaryDealer
        
        #region PlaceHtmlEntities
        /// <summary>
        /// Copies the string one character at a time and replaces each "&amp;#N;" sequence with a
        /// single character. If an error occurs, the text built before it is returned. A missing
        /// closing ';' runs the index past the end of the string. A code outside the char range
        /// makes Convert.ToChar throw. In both cases the rest of the input is lost.
        /// </summary>
        private string PlaceHtmlEntities(string str)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                int len = str.Length;
                for (int i = 0; i < len; i++)
                {
                    // A numeric entity such as "&#233;" becomes the single character 233 ('é').
                    // Only codes 128 to 255 are kept. Any other code, including ASCII, is dropped
                    // from the output rather than being copied back as text.
                    if (str[i] == '&' && i != (len - 1) && str[i + 1] == '#')
                    {
                        string strEncoding = string.Empty;
                        // Skips the "&#" pair. The inner loop stops with i on the ';', and the for
                        // loop's increment then steps past it.
                        i += 2;
                        while (str[i] != ';')
                        {
                            strEncoding += str[i];
                            ++i;
                        }
                        char ch;
                        int ent = 1;
                        // If the code is not a number, TryParse sets ent to 0 and overwrites the
                        // starting value of 1. A code of 0 falls outside 128 to 255, so the
                        // sequence is dropped from the output.
                        int.TryParse(strEncoding, out ent);
                        ch = Convert.ToChar(ent);

                        if (ent > 127 && ent < 256)
                        {
                            sb.Append(ch.ToString());
                        }
                    }
                    else
                    {
                        sb.Append(str[i]);
                    }
                }
            }
            catch
            {
            }
            return sb.ToString();
        }
        #endregion PlaceHtmlEntities
        
        #region ReplaceHtmlEntities
        /// <summary>
        /// Works as the inverse of PlaceHtmlEntities for characters 128 to 255. For example, 'é'
        /// (233) becomes "&amp;#233;". All other characters, ASCII included, are copied unchanged.
        /// </summary>
        private string ReplaceHtmlEntities(string str)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    int at = (int)str[i];
                    if (at > 127 && at < 256)
                    {
                        sb.Append("&#").Append(at).Append(";");
                    }
                    else sb.Append(str[i]);
                }
            }
            catch
            {
            }
            return sb.ToString();
        }
        #endregion ReplaceHtmlEntities
        
        #endregion Methods
    }
    
    #endregion Classes
    
    #region Checking Version

    public class ELDETIAWebService
    {
        public int formId = 0;
        public DateTime ReportingEndDate = DateTime.MinValue;

        /// <summary>
        /// Method to check version
        /// </summary>
        public object CheckVersion()
        {
            try
            {
                // The result is a boxed int 0, so callers that receive the object must unbox it as
                // int.
                return 0;
            }
            catch (Exception ex)
            {
                if (ex.Message.ToString().ToLower().Contains("correct format"))
                    return 0.0;
                return null;
            }
        }
    }

    /// <summary>
    /// Version Info class.
    /// </summary>
    public class VersionInfo
    {
        #region Properties

        private DateTime _reportingEndDate;

        /// <summary>
        /// Property added for Reporting end date.
        /// </summary>
        public DateTime ReportingEndDate
        {
            get { return _reportingEndDate; }
            set { _reportingEndDate = value; }
        }

        private int _formId;

        /// <summary>
        /// Property added for FormID
        /// </summary>
        public int FormId
        {
            get { return _formId; }
            set { _formId = value; }
        }

        private int _versionNo;

        /// <summary>
        /// Property added for version no.
        /// </summary>
        public int VersionNo
        {
        get { return _versionNo; }
        set { _versionNo = value; }
        }
        #endregion Properties
}
#endregion Checking Version
}

namespace iFile.Classes
{
#region Dependent Dimension

    #region Dependent Dimension Methods

    class ReadDynDimDom
    {
        /// <summary>
        /// This taxonomy instance is used by GetDependentDimension to look up the definition arc
        /// for each dependent domain.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging Txm = new TaxonomyLoader.TaxonomyManaging();

        #region Read Dependent Dimension
        public List<DependentDimDom> GetListOfDom()
        {
            try
            {
                // Always returns null, so callers must handle a missing list.
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Read Dependent Dimension
        
        #region Get Dependent Dimension
        /// <summary>
        /// Method to get dependent dimension
        /// </summary>
        public bool GetDependentDimension(DependentDimDom DimDom, ref List<TaxonomyLoader.DefinitionArc> DomList, ref string DependentDim, List<DomainElement> LeftDimDom)
        {
            // First finds the left-side domain picked for DimDom.ParentDim; only the first match
            // counts. Each Domains entry whose ParentDom contains that href sets DependentDim and
            // adds one arc per dependent domain. The entry's own DependentDim is used if set,
            // otherwise DimDom.SelectedDim. With several matching entries, DependentDim keeps the
            // last match and DomList collects arcs from all of them. DomList is never cleared, so
            // the caller's existing items stay.
            try
            {
                string ParentDom = "";
                foreach (DomainElement dom in LeftDimDom)
                {
                    if (dom.DimHref == DimDom.ParentDim)
                    {
                        ParentDom = dom.DomHref;
                        break;
                    }
                }

                // An empty ParentDom means no left domain was chosen for the parent dimension.
                // That is the only case that returns false. A match that adds no arcs still
                // returns true.
                if (ParentDom!="")
                {
                    for (int i = 0; i < DimDom.Domains.Count(); i++)
                    {
                        if (DimDom.Domains[i].ParentDom.Contains(ParentDom))
                        {
                            if (!string.IsNullOrEmpty(DimDom.Domains[i].DependentDim))
                                DependentDim = DimDom.Domains[i].DependentDim;
                            else
                                DependentDim = DimDom.SelectedDim;
                            foreach (string s in DimDom.Domains[i].DependentDom)
                            {
                                TaxonomyLoader.DefinitionArc dtemp = Txm.GetDefArcForDomain(DependentDim, s);
                                DomList.Add(dtemp);
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
             

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;

        }
        #endregion Get Dependent Dimension
        
        #region GetRowsToInsertTypDim
        /// <summary>
        /// Method to get rows to insert typ dim
        /// </summary>
        public List<int> GetRowsToInsertTypDim(Microsoft.Office.Interop.Excel.Range actRng, ref LayoutDetails lytDet, ref Microsoft.Office.Interop.Excel.Worksheet currWs, ref int offset)
        {
            // Gives the sheet rows below which new typed-dimension rows go, and sets offset
            // through ref for the caller. The active column is matched against the "#TYPDIM#"
            // placeholders. If the sheet has none of them, the list comes back empty.
            List<int> lstRows = new List<int>();
            try
            {
                string actCol = actRng.Column.Chr().Trim();
                int actRowNo = actRng.Row;

                int tableStartRow = lytDet.TablePlaceholder.StartRow;
                int tableEndRow = lytDet.TablePlaceholder.EndRow;

                List<Placeholder> lstTypDimPlHold = lytDet.Placeholders.FindAll(p => p.PlaceholderId=="#TYPDIM#");
                if (lstTypDimPlHold.Count != 0)
                {

                    var TypDimRow = lstTypDimPlHold.Find(p => p.StartCol == actCol);
                    Placeholder maintypDimRow = new Placeholder();
                    // The first typed-dimension placeholder has no parent. It gets exactly one
                    // row: the row just below the active merged cell. For example, a 2-row merge
                    // at row 7 gives 9.
                    if (lstTypDimPlHold.IndexOf(TypDimRow) == 0)
                    {
                        maintypDimRow = TypDimRow;
                        lstRows.Add(actRng.Row + (actRng.MergeArea.Rows.Count));
                    }
                    else
                    {
                        // The placeholder before the active one is treated as the parent. If no
                        // placeholder starts in the active column, IndexOf returns -1 and this
                        // index becomes -2, which throws.
                        maintypDimRow = lstTypDimPlHold[lstTypDimPlHold.IndexOf(TypDimRow) - 1];


                        offset = 1;
                        Microsoft.Office.Interop.Excel.Range RngTypDim = currWs.get_Range(maintypDimRow.StartCol + actRowNo.ToString(), Type.Missing);
                        int temprow = RngTypDim.MergeArea.Row;
                        // Counts how many child blocks of the active cell's height start inside
                        // the parent's merged area, above the active row. For example, a parent
                        // merged over rows 10 to 15 with 2-row child cells and an active row of 12
                        // checks temprow 10 (counted), then 12 and 14. The offset ends at 2.
                        for (; temprow < RngTypDim.MergeArea.Row + RngTypDim.MergeArea.Rows.Count; temprow += actRng.MergeArea.Rows.Count)
                        {
                            if (temprow < actRowNo)
                            {
                                offset += 1;
                            }
                        }


                        // If the parent and child cells are the same height, there is one child
                        // per parent. Only the row below the active cell is returned, and offset
                        // goes back to 0.
                        if (RngTypDim.MergeArea.Rows.Count == actRng.MergeArea.Rows.Count)
                        {
                            lstRows.Add(actRowNo + actRng.MergeArea.Rows.Count);
                            offset = 0;
                            return lstRows;
                        }
                        // The active cell's block always sits inside the parent range, so offset
                        // is at least 1. This check returns null once offset is 2 or more and the
                        // table spans more than one row. So the loop below only runs when the
                        // active cell is the first child in its parent block.
                        if ((tableStartRow + (tableEndRow - tableStartRow) * offset) > tableEndRow)
                        {
                            return null;
                        }

                        // Steps through the table one parent block at a time, using the parent's
                        // merge height in temp, and adds the row offset child heights below each
                        // block's start. For example, in table rows 5 to 10 with 3-row parent
                        // blocks, offset 1 and 1-row children, the results are 6 and 9.
                        for (int row = tableStartRow; row <= tableEndRow; row++)
                        {
                            int temp = currWs.get_Range(maintypDimRow.StartCol + row.ToString(), Type.Missing).MergeArea.Rows.Count;
                            lstRows.Add(row + ( offset * actRng.MergeArea.Rows.Count));
                            row = row + temp - 1;
                        }
                        


                    }
                }

                return lstRows;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion GetRowsToInsertTypDim
        
        #region GetDomainHrefForSelectedPrimaryText
        /// <summary>
        /// Method to get domain href for selected primary text
        /// </summary>
        /// <param name="strPrimVal"></param>
        /// <returns></returns>
        public string GetDomainHrefForSelectedPrimaryText(string strPrimVal, string strDimHref)
        {
            string domHref = string.Empty;
            try
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // The try block is empty, so this method always returns an empty string.
            return domHref;
        }
        #endregion GetDomainHrefForSelectedPrimaryText
    }
    #endregion Dependent Dimension Methods

    public class DomainsList
    {
        private List<string> _ParentDom;

        public List<string> ParentDom
        {
            get { return _ParentDom; }
            set { _ParentDom = value; }
        }
        private string _DependentDim;

        public string DependentDim
        {
            get { return _DependentDim; }
            set { _DependentDim = value; }
        }
        private List<string> _DependentDom;

        public List<string> DependentDom
        {
            get { return _DependentDom; }
            set { _DependentDom = value; }
        }

        public DomainsList()
        {
            // The lists start empty and DependentDim starts null, so a new instance can be
            // enumerated or searched without a null check on the lists.
            _ParentDom = new List<string>();
            _DependentDim = null;
            _DependentDom = new List<string>();
        }
    }

#endregion Dependent Dimension
}

namespace ZenvaNia.Classes
{
    #region Copy Paste Data
    /// <summary>
    /// Copy Paste data related methods.
    /// </summary>
    
    class CopyPasteData
    {
        #region Methods

        #region GetMasterDataListForCell
        /// <summary>
        /// Method to get master data list for cell
        /// </summary>
        /// <param name="xsdEl"></param>
        /// <param name="wSheet"></param>
        /// <returns></returns>
        public static List<string> GetMasterDataListForCell(XsdElement xsdEl, Microsoft.Office.Interop.Excel.Worksheet wSheet)
        {
            // Returns null when the XSD type is not sector, country or currency. For those three
            // types it returns a list, which may be empty. The form is chosen by the return code
            // read in ReadStartUpDetails, and the sheet by the worksheet name. Both comparisons
            // ignore leading and trailing spaces.
            List<string> datalist = null;
            try
            {
                StartUpMetaData mdata = new StartUpMetaData();
                mdata.ReadStartUpDetails();
                if (xsdEl.Type == CustomDatatype.sectordatatype)
                {
                    datalist = new List<string>();
                    List<string> finafNamelst = new List<string>();

                    // If master data has not been loaded, the sector branch returns the empty list
                    // made just above.
                    if (CommonData.lstMasterData != null && CommonData.lstMasterData.Count > 0)
                    {
                        var formMD = CommonData.lstMasterData.Where(f => f.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                        if (formMD != null && formMD.lstSheetDetails != null)
                        {
                            var sheetDetails = new SheetDataDetails();
                            sheetDetails = formMD.lstSheetDetails.Where(f => f.SheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();

                            if (sheetDetails != null && sheetDetails.lstChildElements != null
                                 && sheetDetails.lstChildElements.Count > 0)
                            {
                                // Passes a new list of the same child elements, so GetLabel can
                                // walk it without touching the sheet's own list instance.
                                var childEls = sheetDetails.lstChildElements.Select(f => f).ToList();
                                if (childEls != null)
                                {
                                    DataXmlList.GetLabel(childEls, ref finafNamelst);
                                }
                                datalist = finafNamelst;
                            }
                        }
                    }
                }
                else if (xsdEl.Type == CustomDatatype.countrydatatype)
                {
                    datalist = new List<string>();
                    var formMD = CommonData.countryDataList.Where(f => f.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                    CtryChildElementdetails childEl = null;
                    if (formMD != null)
                    {
                        childEl = formMD.sheetwisedetails.Where(f => f.sheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();
                    }
                    List<string> finafNamelst = new List<string>();
                    if (childEl != null)
                    {
                        // Country names are upper-cased. Currency names below are returned as
                        // stored.
                        finafNamelst = childEl.countrydetails.Select(f => f.countryName.ToUpper()).ToList();
                    }
                    datalist = finafNamelst;
                }

                else if (xsdEl.Type == CustomDatatype.currencyDatatype)
                {
                    datalist = new List<string>();
                    var formMD = CommonData.CurrnecyDataList.Where(f => f.ReturnCode.Trim() == mdata.Returncode.Trim()).FirstOrDefault();
                    CurryChildElementdetails childEl = null;
                    if (formMD != null)
                    {
                        childEl = formMD.sheetwisedetails.Where(f => f.sheetName.Trim() == wSheet.Name.Trim()).FirstOrDefault();
                    }
                    List<string> finafNamelst = new List<string>();
                    if (childEl != null)
                    {
                        finafNamelst = childEl.CurrencyDetails.Select(f => f.currencyShortName).ToList();
                    }
                    datalist = finafNamelst;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return datalist;
        }
        #endregion GetMasterDataListForCell

        #region SetDataInSheet
        /// <summary>
        /// Method to set data in sheet
        /// </summary>
        /// <param name="strSelVal"></param>
        /// <param name="ActRow"></param>
        /// <param name="ActCol"></param>
        /// <param name="IsDynamicDom"></param>
        /// <param name="strDimHref"></param>
        /// <param name="lstPrimVal"></param>
        /// <param name="LytDet"></param>
        /// <param name="ws"></param>
        public static void SetDataInSheet(string strSelVal, int ActRow, string ActCol, bool IsDynamicDom, string strDimHref, List<string> lstPrimVal, LayoutDetails LytDet, ref Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            // Runs three independent steps in order: update the dynamic domain, reformat
            // greyed-out cells, and write the selected value. An early return in the first step
            // skips the other two.
            try
            {
                 TaxonomyLoader.TaxonomyManaging Txm = new TaxonomyLoader.TaxonomyManaging();
                string domHref = string.Empty;
                List<DomainElement> lstDomEl = new List<DomainElement>();
                Placeholder plcHold = null;
                string ChildLabel = string.Empty;
                bool bDyndom = false;

                string sheetname = ws.Name;
                if (IsDynamicDom)
                {
                    
                    // The left domain column of the row holds a serialized list of dimension and
                    // domain pairs. It is parsed here, edited, and written back by
                    // GetDomainString.
                    string domstr = ((ws.get_Range(LytDet.GetLeftDomainCol() + ActRow)).Value2).ToNullString();
                    if (domstr != null && domstr != string.Empty)
                        lstDomEl = DomainElement.GetDomainList(domstr);

                    List<TaxonomyLoader.DefinitionArc> alldomlist = new List<TaxonomyLoader.DefinitionArc>();
                    Txm.GetAllDomainsForDimension(strDimHref, ref alldomlist);
                    
                    var lstPlaceholder = LytDet.GetPlaceholderInRegion("#DYNDOM#", PlaceholderType.Left);
                    if (lstPlaceholder == null)
                        return;
                    // The selection only works with exactly one "#DYNDOM#" placeholder in the left
                    // region. With none or several, the method returns here and no cell is
                    // written.
                    if (lstPlaceholder.Count > 1)
                        return;
                    plcHold = lstPlaceholder[0];

                    if (alldomlist != null && alldomlist.Count > 0)
                    {
                        bool isExist = false;
                        foreach (TaxonomyLoader.DefinitionArc dom in alldomlist)
                        {
                            if (dom.Children != null && dom.Children.Count > 0)

                                foreach (TaxonomyLoader.DefinitionArc it in dom.Children)
                                {
                                    // ChildLabel is reassigned for every child checked, so after
                                    // the break it holds the matched label with "[member]" still
                                    // in it. That full label is written to the placeholder column.
                                    // For example, "Retail [member]" is compared as "Retail"
                                    // against a selection such as "retail" (case is ignored), but
                                    // written in full.
                                    var str = it.DisplayLabel;
                                    ChildLabel = str;
                                    str = str.Replace("[member]", string.Empty);
                                    str = str.TrimEnd();
                                    if (str.ToLower() == strSelVal.ToLower())
                                    {
                                        // The pair for this dimension is replaced if present,
                                        // otherwise added, so the domain string keeps one entry
                                        // per dimension.
                                        DomainElement domel = lstDomEl.Find(p => p.DimHref == strDimHref);
                                        if (domel != null)
                                        {
                                            domel.DomHref = it.ToHref;
                                        }
                                        else
                                        {
                                            DomainElement newdom = new DomainElement();
                                            newdom.DimHref = strDimHref;
                                            newdom.DomHref = it.ToHref;
                                            lstDomEl.Add(newdom);
                                        }
                                        isExist = true;
                                        break;
                                    }
                                }
                            if (isExist)
                            {
                                bDyndom = true;
                                break;
                            }
                        }
                    }

                    if (bDyndom)
                    {
                        domHref = DomainElement.GetDomainString(lstDomEl);
                        if (bDyndom && domHref != null && domHref != string.Empty)
                        {
                            ws.get_Range(LytDet.GetLeftDomainCol() + ActRow).Value2 = domHref;
                            ws.get_Range(plcHold.StartCol + ActRow).Value2 = ChildLabel;
                        }
                    }
                }

                // Whether the selection is a typed-dimension element decides how fomatcell formats
                // the dependent cells.
                bool istypedim = false;
                if (CommonData.TypeDimelementList.Contains(strSelVal))
                {
                    istypedim = true;
                }

                var chkgrycells = CommonData.gryoutcelllist.Where(f => f.sheetName == sheetname);
                if (chkgrycells.Count() > 0)
                {
                    // The first non-child entry for the sheet names the controlling column. Only
                    // an edit in that column reformats the row's child columns. If every entry is
                    // a child, ischeckdom is null and the next line throws.
                    var ischeckdom = CommonData.gryoutcelllist.Where(f => f.sheetName == sheetname && !f.IsChild).FirstOrDefault();
                    if (ischeckdom.col == ActCol)
                    {
                        var gryoutcll=CommonData.gryoutcelllist.Where(f => f.sheetName == sheetname && f.IsChild).ToList();
                        foreach (var item in gryoutcll)
                        {
                            DataValidations.fomatcell(ActRow, item.col, ws, istypedim, LytDet);
                        }
                    }
                }

                if (lstPrimVal != null && lstPrimVal.Count > 0)
                {
                    // The value is written only if it is in the allowed list. Otherwise this
                    // method leaves the cell as it is.
                    if (lstPrimVal.Contains(strSelVal))
                    {
                        ws.get_Range(ActCol + ActRow).Value2 = strSelVal;
                    }
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion SetDataInSheet
        
        #region GetSimpleData
        /// <summary>
        /// Method to get simple data
        /// </summary>
        /// <param name="datatype"></param>
        /// <returns></returns>
        public static SimpleRestriction GetSimpleData(string datatype)
        {
            SimpleRestriction restr = null;
            try
            {
                // Known XBRL types return null. Only custom types are resolved into a restriction.
                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(datatype))
                {
                    // The last ':' part is the type name, and the parts before it are rejoined as
                    // the prefix. For example, "a:b:myType" gives "myType" and "a:b", while a
                    // value with no colon gives an empty prefix. The ref update to datatype
                    // changes only this method's copy, which the caller never sees.
                    string[] myArray = datatype.Split(':');

                    string stData = myArray[myArray.Length - 1];
                    string sher = "";
                    for (int i = 0; i < myArray.Length - 1; i++)
                    {
                        if (i == 0)
                            sher = myArray[i];

                        else
                            sher = sher + ":" + myArray[i];
                    }

                    restr = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(stData, sher, ref datatype);                    
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return restr;
        }
        #endregion GetSimpleData
        
        #region SetParentChildData
        /// <summary>
        /// Method to set parent child data
        /// </summary>
        /// <param name="val"></param>
        /// <param name="actRow"></param>
        /// <param name="LytName"></param>
        /// <param name="currWs"></param>
        public static void SetParentChildData(ParentChildRelations val, int actRow, string LytName, ref Microsoft.Office.Interop.Excel.Worksheet currWs)
        {
            try
            {
                Microsoft.Office.Interop.Excel.Range range = null;
                // Finds the "TypeDim" sheet range for this layout and sheet first. If there is
                // none, it falls back to a combined layout whose name contains '+' and that has a
                // parent layout name. If both searches fail, Tablerow is null and the loop throws.
                var tbrow = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                string sheetName = currWs.Name;
                CustomSheetDetails Tablerow = new CustomSheetDetails();
                if (tbrow != null)
                {
                    Tablerow = tbrow.listSheetRange.Find(p => p.LayoutName == LytName&& p.SheetName == sheetName);
                    if (Tablerow == null)
                        Tablerow = tbrow.listSheetRange.Find(p => p.LayoutName.Contains("+") && p.SheetName == sheetName && !string.IsNullOrEmpty(p.ParentLayountName));
                }
                foreach (var typ in Tablerow.listParentChildMapping)
                {
                    // Each mapping holds the column pair "Parent-Target". For example, "C-F" with
                    // ElementRowNo 12 and actRow 20 puts =IF($C$12= 0," ",$C$12) in F20. This
                    // shows the parent value, or a space when it is 0 or blank.
                    string ParentCol = typ.AdditionalParentChildColNames.ToString().Split('-')[0];
                    string TypcodeCol = typ.AdditionalParentChildColNames.ToString().Split('-')[1];

                    range = currWs.get_Range(TypcodeCol + actRow, Type.Missing);
                    // A "General" format lets Excel evaluate the formula. A cell formatted as text
                    // would show the formula text instead.
                    range.NumberFormat = "General";
                    range.Value2 = "=IF($" + ParentCol + "$" + val.ElementRowNo + "= 0,\" \",$" + ParentCol + "$" + val.ElementRowNo + ")";
                    // Locking takes effect only while the worksheet is protected.
                    range.Locked = true;
                }

                // Links the row's parent-typed column directly to the parent element row. For
                // example, a ParentTypedColName of "B" with ElementRowNo 12 writes =$B$12.
                range = currWs.get_Range(Tablerow.ParentTypedColName + actRow, Type.Missing);
                range.Value2 = "=$" + val.ParentTypedColName + "$" + val.ElementRowNo;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion SetParentChildData
        
        #endregion Methods
    }
    #endregion Copy Paste Data
}
