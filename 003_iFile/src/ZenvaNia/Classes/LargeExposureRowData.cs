/*
 * Holds the values of one row as plain settable properties: three string values, two of which have
 * a ColName partner, and two integers. Nothing validates or links the properties to each other, so
 * each one holds only what the caller stores.
 */
namespace ZenvaNia.Classes
{
    public class LargeExposureRowData
    {
        #region Attributes

        /// <summary>
        /// The property names drop the Member suffix of their fields: NameOfLargeExposure reads and
        /// writes nameOfLargeExposureMember, and the same holds for the other properties.
        /// </summary>
        private string nameOfLargeExposureMember;
        private string nameOfLargeExposureMemberColName;
        private string levelOfExposureMember;
        private string legalEntityIdentifierMember;
        private string legalEntityIdentifierMemberColName;
        /// <summary>
        /// Both int fields start at 0 until assigned, so a stored 0 cannot be told apart from a
        /// value that was never set.
        /// </summary>
        private int elementSrNo;
        private int elementRowNo;

        #endregion

        #region Properties

        public string NameOfLargeExposure
        {
            get
            {
                return nameOfLargeExposureMember;
            }
            set
            {
                nameOfLargeExposureMember = value;
            }
        }

        public string NameOfLargeExposureColName
        {
            get
            {
                return nameOfLargeExposureMemberColName;
            }
            set
            {
                nameOfLargeExposureMemberColName = value;
            }
        }

       /// <summary>
       /// LevelOfExposure has no ColName partner, unlike NameOfLargeExposure and
       /// LegalEntityIdentifier.
       /// </summary>
       public string LevelOfExposure
        {
            get
            {
                return levelOfExposureMember;
            }
            set
            {
                levelOfExposureMember = value;
            }
        }

        public string LegalEntityIdentifier
        {
            get
            {
                return legalEntityIdentifierMember;
            }
            set
            {
                legalEntityIdentifierMember = value;
            }
        }

        public string LegalEntityIdentifierColName
        {
            get
            {
                return legalEntityIdentifierMemberColName;
            }
            set
            {
                legalEntityIdentifierMemberColName = value;
            }
        }

        public int ElementSrNo
        {
            get
            {
                return elementSrNo;
            }
            set
            {
                elementSrNo = value;

            }
        }

        public int ElementRowNo
        {
            get
            {
                return elementRowNo;
            }
            set
            {
                elementRowNo = value;

            }
        }



        #endregion

    }
}
