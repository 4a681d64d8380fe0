using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Asks for the excel password (the project's SecurityCode) that locks the sheets in package
    /// mode, and stores it in the project configuration.
    /// </summary>
    public class UpdatePassword : ProjectConfigValueForm
    {
        public UpdatePassword()
            : base("Excel Password", "Excel password to lock the sheets")
        {
            txtValue.PasswordChar = '*';
        }

        protected override void Save(string value)
        {
            CommonData._PROJECTCONFIG.SecurityCode = value;
            CommonData._PROJECTCONFIG.WriteProjectConfig();
        }
    }
}
