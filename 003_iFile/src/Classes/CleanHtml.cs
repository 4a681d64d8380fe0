namespace iFile.Classes
{
    /// <summary>
    /// Cleans the HTML of a text block: InputString is tidied to XHTML into OutputString.
    /// </summary>
    public class CleanHtml
    {
        public string InputString { get; set; }
        public string OutputString { get; set; }

        /// <summary>
        /// Tidies InputString into OutputString, the way the main version's convertIntoXHTML does.
        /// If Tidy writes nothing, OutputString is the input unchanged.
        /// </summary>
        public void Clean()
        {
            OutputString = iFile.iFileCore.Classes.CommonData.convertIntoXHTML(InputString);
        }
    }
}
