/*
 * Shared static state for instance generation, plus lookup helpers that turn a scale text into a
 * numeric multiplier and a unit text into its Unit, find an already collected element with the
 * same prefix and context while ignoring the restated-domain part, and compare two tuples child by
 * child. The static fields belong to the class, so every GenDataInstance object reads and replaces
 * the same lists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Excel;
using TXTextControl;
using DataTable = System.Data.DataTable;


using Rectangle = System.Drawing.Rectangle;
using XmlDocument = System.Xml.XmlDocument;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    partial class GenDataInstance
    {
        public static List<FootNotes> fnsWithoutText;

        public static List<FootNotes> txtsWithoutText;

        public static List<DefinitionArc> _defaultDefArcs = null;
        public static List<DefinitionLink> _DfLinks = null;
        public static List<PresentationLink> _PrLinks = null;
        public static List<CalculationLink> _CaLinks = null;
        public static Dictionary<string, string> _allPrfNs = null;
        public static List<string> _NamespacesUsed = null;
        public static TaxonomyLoader.InstanceData _insd = null;
        public static List<string> _allHycs = null;
        /// <summary>
        /// Read once per object from the DecimalPointsRounding app setting; Convert.ToInt32 turns a
        /// missing (null) setting into 0.
        /// </summary>
        public int RoundOffValue = Convert.ToInt32(ConfigurationManager.AppSettings["DecimalPointsRounding"]);
        TextControl txFootNote = null;
        public static List<NewElement> _NewHypercubesElements = null;
        public static List<ErrorsToDisplay> lstErrtoFinalDisp = null;
        TaxonomyManaging txm = new TaxonomyManaging();
        public static double dblId = 0;
        public static bool AllSheetsEmpty = false;
        public static List<LayoutElementDetail> lytEdList;
        public static List<LayoutCustomPropertiesElr> lytElrProperties;

        /// <summary>
        /// Each scale is checked against its label, then its Arabic label, then its ID, and the
        /// first scale in list order that matches supplies the multiplier.
        /// </summary>
        private double GetScaleMultiplier(List<ScaleDetails> scales, string scale)
        {
            foreach (var scl in scales)
            {

                if (scl.ScaleLabel == scale)
                {
                    return Convert.ToDouble(scl.ScaleMultiplier);
                }
                else if (scl.ScaleArabicLabel == scale)
                {
                    return Convert.ToDouble(scl.ScaleMultiplier);
                }
                else if (scl.ScaleID == scale)
                {
                    return Convert.ToDouble(scl.ScaleMultiplier);
                }
            }



            // An unmatched scale gives 1, so a value with an unknown scale keeps its size.
            return 1;
        }
        private InstanceElement GetExistingElement(List<InstanceElement> list, InstanceElement insEl)
        {
            try
            {
                //schedule context id without restated prefix
                var s = insEl.contextRef;
                // Stripping restatedDomainContextRefPart from both sides lets a restated context
                // match its plain one, e.g. "C1" plus that part compares equal to "C1".
                s = s.Replace(restatedDomainContextRefPart, string.Empty);

                foreach (var element in list)
                {
                    //instance element context id without restated prefix for comparing
                    var insertComparisonString = element.contextRef.Replace(restatedDomainContextRefPart, string.Empty);
                    if (element.prefixElement == insEl.prefixElement && insertComparisonString == s)
                    {
                        // The first element in list order with the same prefix and stripped
                        // context wins; when none match, null is returned.
                        return element;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return null;
        }
        /// <summary>
        /// A unit matches by label or by ID, the first in list order; null means no unit matched,
        /// and callers must check for it.
        /// </summary>
        private Unit GetUnit(List<Unit> units, string unit)
        {
            foreach (var u in units)
            {

                if (u.UnitLabel == unit)
                {
                    return u;
                }
                else if (u.UnitID == unit)
                {
                    return u;
                }
            }
            return null;
        }

        public bool isSameTuple(TupleInstance obj1, TupleInstance obj2)
        {
            bool isSame = false;
            // Tuples with different child counts stay false without comparing children.
            if (obj1.ChildElements.Count == obj2.ChildElements.Count)
            {
                for (int i = 0; i < obj1.ChildElements.Count; i++)
                {
                    if (obj1.ChildElements[i].Equals(obj2.ChildElements[i]) && obj1.ChildElements[i].value == obj2.ChildElements[i].value)
                    {

                    }
                    else
                    {
                        isSame = false;
                        break;
                    }
                    // Set after each matching pair; a mismatch breaks with false. With zero
                    // children the loop never runs, so two empty tuples give false.
                    isSame = true;
                }
            }
            return isSame;
        }
    }
}
