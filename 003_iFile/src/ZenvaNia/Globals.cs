namespace ZenvaNia
{
    /// <summary>
    /// The host items of this workbook project, set once by each host item's Initialize
    /// (ThisWorkbook.Designer.cs, Sheet10.cs), the way the VSTO designer generates it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        private static ThisWorkbook _ThisWorkbook;

        private static Sheet10 _Sheet10;

        internal static ThisWorkbook ThisWorkbook
        {
            get
            {
                return _ThisWorkbook;
            }
            set
            {
                if ((_ThisWorkbook == null))
                {
                    _ThisWorkbook = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static Sheet10 Sheet10
        {
            get
            {
                return _Sheet10;
            }
            set
            {
                if ((_Sheet10 == null))
                {
                    _Sheet10 = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
