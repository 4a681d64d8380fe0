using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using TXTextControl;
namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {
        /// <summary>
        /// Static, so one list is shared by every GenerateFormat instance; it stays null until
        /// something assigns it.
        /// </summary>
        private static List<Microsoft.Vbe.Interop.Forms.Image> IntroButton;

        // The width of the Toolbox Icons
        public const float ToolboxImgWidth = 33.0f;
        // The height of the Toolbox Icons
        public const float ToolboxImgHeight = 42.0f;
        // The height of the rows of the template header
        public const float HdrRowHeight = 60.0f;
        // The width of the template header title itself (it changes for footer)
        public const float HdrWidth = 141.0f;
        public const string SpaceStr = "";
        // To handle Excel table borders.
        public const XlLineStyle TableBorderStyle = XlLineStyle.xlDot;

        // Excel specific constants
        public const double NumericMinValue = -999999999999999.0;
        /// <summary>
        /// Both limits are fifteen nines, so any whole number between them stays within the fifteen
        /// significant digits Excel keeps, with no rounding.
        /// </summary>
        public const double NumericMaxValue = 999999999999999.0;
        public const double NumericZero = 0.0;
        public const double NumericOne = 1.0;

        /// <summary>
        /// Static and null until assigned, so callers must set it before invoking it.
        /// </summary>
        private static Predicate<Placeholder> cfa;

        private static Predicate<Placeholder> cfb;

        private static Predicate<Placeholder> cfc;

        private static Predicate<Placeholder> cfd;
    }
}
