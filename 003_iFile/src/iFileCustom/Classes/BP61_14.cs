namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// Sheets of the template that are not statements.
    /// </summary>
    public static class BP61_14
    {
        public const string CONST_CONTENTPAGE_SHEET = Constant.ControlsUI.SheetNavigator;
        public const string CONST_INTRODUCTION_SHEET = Constant.ControlsUI.IntroductionSheet;
    }
}
