/*
 * Declares the data types used for annexure validation errors: an error record that sorts by
 * errorId, an element id and context pair, and an empty helper class.
 */
using System;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Xml.Serialization;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.Classes;
using System.Security.Cryptography.X509Certificates;
using static iFile.iFileCore.Classes.FilingInformationExec;
using static iFile.iFileCore.Classes.NewAnnextureValidationWindowHelper;
using iFile.iFileCore.Classes;
using System.Security.Cryptography;
using Microsoft.VisualBasic.ApplicationServices;


namespace iFile.iFileCore.Classes
{
    public class NewAnnextureValidationWindowHelper
    {

    }
    /// <summary>
    /// One validation error ready for display. CompareTo lets a list of these be sorted by errorId,
    /// with records that lack an id placed first.
    /// </summary>
    public class AnnextureErrorsToDisplay : IComparable<AnnextureErrorsToDisplay>
    {
        public string errorId { get; set; }
        public string errorType { get; set; }
        public string errorMesg { get; set; }
        public string errorMesgar {  get; set; }
        public string errorQuest { get; set; }
        public string elementId { get; set; }
        public string elementContext { get; set; }
        public string elrNamePart { get; set; }
        /// <summary>
        /// A null other, or an other without an id while this record has one, puts this record
        /// after it. Two records that both lack an id compare equal. Otherwise the ids are compared
        /// as strings with culture-sensitive ordering, so "" sorts before "A".
        /// </summary>
        public int CompareTo(AnnextureErrorsToDisplay other)
        {
            // If other is null, or has no errorId while this one has, then return 1
            if (other == null || (string.IsNullOrEmpty(other.errorId) && !string.IsNullOrEmpty(this.errorId)))
            {
                return 1;
            }
            else
            {
                // Check if both object are same reference then return 0
                if (this == other)
                {
                    return 0;
                }
                // If errorId property is null then return -1, or 0 when other has none either
                if (string.IsNullOrEmpty(this.errorId))
                {
                    return string.IsNullOrEmpty(other.errorId) ? 0 : -1;
                }
                return this.errorId.CompareTo(other.errorId);
            }
        }


    }



    /// <summary>
    /// Pairs an element id with its context.
    /// </summary>
    public class AnnextureErrorElement
    {
        public string elementId { get; set; }
        public string elementContext { get; set; }
    }



}
