/*
 * Holds a URI and a list of SElement items, plus static nature-of-business values shared by every
 * instance. Whatever sets NatureOfBusiness must do so before IsNatOfBussDormant is called.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class ServiceElement
    {
        string _URI;
        public string URI
        {
            get { return _URI; }
            set { _URI = value; }
        }
        public static string NatureOfBusiness = string.Empty;

        public static string NatOfBussCell = "Q1";

        public static string NatOfBussElId = "ssmt_NatureOfBusinessExplanatory";
        public static string NatOfBussVal = "DORMANT";

        /// <summary>
        /// The match ignores case and surrounding spaces, so " dormant " counts. An empty or null
        /// NatureOfBusiness returns false.
        /// </summary>
        public static bool IsNatOfBussDormant()
        {
            if (!string.IsNullOrEmpty(System.Convert.ToString(NatureOfBusiness)))
            {
                    if (NatureOfBusiness.Trim().ToUpper() == NatOfBussVal)
                            return true;
            }

            return false;

        }
        private List<SElement> _lstSElement;
        public List<SElement> lstSElement
        {
            get { return _lstSElement; }
            set { _lstSElement = value; }
        }
        public ServiceElement()
        {
            lstSElement = new List<SElement>();
        }
    }
}
