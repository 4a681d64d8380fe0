/*
 * Plain holder that ties a package, sheet and layout name to a file name. Each property only reads
 * or writes its backing field with no checks, so any value, null included, is kept as given.
 */
namespace iFile.iFileCore.Classes
{
    public class Layout_FileDetails
    {  
        private string _PackageName;
        private string _SheetName;
        private string _LayoutName;
        private string _FileName;

        public string PackageName
        {
            get { return _PackageName; }
            set { _PackageName = value; }
        }
        public string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }
        public string LayoutName
        {
            get { return _LayoutName; }
            set { _LayoutName = value; }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
    }
}
