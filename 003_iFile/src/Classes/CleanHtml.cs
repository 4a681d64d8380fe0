using System;
using System.IO;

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
        /// Tidies InputString into OutputString. If Tidy writes nothing, OutputString is the input
        /// unchanged.
        /// </summary>
        public void Clean()
        {
            OutputString = InputString;
            TidyNet.Tidy tidy = new TidyNet.Tidy();
            tidy.Options.DocType = TidyNet.DocType.Auto;
            tidy.Options.Xhtml = true;
            tidy.Options.XmlOut = true;
            tidy.Options.MakeClean = true;
            tidy.Options.TidyMark = false;
            tidy.Options.QuoteNbsp = false;
            tidy.Options.LogicalEmphasis = true;
            tidy.Options.LiteralAttribs = false;
            tidy.Options.FixBackslash = true;
            tidy.Options.DropEmptyParas = true;
            tidy.Options.QuoteAmpersand = true;
            tidy.Options.CharEncoding = TidyNet.CharEncoding.UTF8;
            TidyNet.TidyMessageCollection messs = new TidyNet.TidyMessageCollection();
            MemoryStream input = new MemoryStream();
            MemoryStream output = new MemoryStream();
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(InputString ?? "");
            input.Write(buffer, 0, buffer.Length);
            input.Position = 0;

            tidy.Parse(input, output, messs);
            if (output.Length > 0)
            {
                OutputString = System.Text.Encoding.UTF8.GetString(output.ToArray());
            }
        }
    }
}
