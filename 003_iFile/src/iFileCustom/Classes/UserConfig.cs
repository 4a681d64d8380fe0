namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// The user's current filing as the rule repository sees it: company rules are saved under
    /// the filing's company name (DataStructure.CompanyName) and looked up by it.
    /// </summary>
    public class UserConfig
    {
        private static readonly UserConfig instance = new UserConfig();

        public static UserConfig Instance
        {
            get { return instance; }
        }

        public string CompanyName
        {
            get { return DataStructure.CompanyName; }
        }
    }
}
