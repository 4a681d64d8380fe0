/*
 * Fixed one-based positions for four FootnoteText properties, while CellFormula has no entry.
 */
using System;

namespace iFile.Classes
{
    public class FootnoteTextColIndex
    {
        public const Int32 CellAddress = 1;

        public const Int32 SheetName = 2;

        public const Int32 LineNumber = 3;

        public const Int32 FootnoteValue = 4;
    }
}
