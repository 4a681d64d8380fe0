using iFile.Classes;

namespace iFile.Project
{
    /// <summary>
    /// Asks for the package name that package (data-entry) mode needs, and stores it in the
    /// project configuration.
    /// </summary>
    public class UpdatePackageName : ProjectConfigValueForm
    {
        public UpdatePackageName()
            : base("Package Name", "Package name")
        {
            txtValue.Text = CommonData._PROJECTCONFIG.PackageName;
        }

        protected override void Save(string value)
        {
            CommonData._PROJECTCONFIG.PackageName = value.Trim();
            CommonData._PROJECTCONFIG.WriteProjectConfig();
        }
    }
}
