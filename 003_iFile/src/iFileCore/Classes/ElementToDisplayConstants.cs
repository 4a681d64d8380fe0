/*
 * Groups string constants in a struct with no instance fields; each value equals its member name
 * except ERRMSG.
 */
namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Constants that hold column names.
    /// </summary>
    public struct ElementToDisplayConstants
    {
        /// <summary>
        /// The value is "ERRORMESG", so matching text must use that spelling.
        /// </summary>
        public const string ERRMSG = "ERRORMESG";
        public const string SHOWMISSING = "SHOWMISSING";
        public const string SHOWALL = "SHOWALL";
        public const string SHOWALLELEMENTSWITHVALUE = "SHOWALLELEMENTSWITHVALUE";
        public const string SHOWALLELEMENTSFROMOUTPUT = "SHOWALLELEMENTSFROMOUTPUT";
        public const string ELRNAME = "ELRNAME";
    }
}
