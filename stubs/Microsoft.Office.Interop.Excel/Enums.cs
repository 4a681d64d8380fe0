// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The Xl enums: only the values the add-in uses, with the numbers of Excel's type library.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDot = -4118, xlDouble = -4119, xlLineStyleNone = -4142 }

    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignGeneral = 1, xlHAlignJustify = -4130, xlHAlignLeft = -4131, xlHAlignRight = -4152 }

    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignTop = -4160 }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10,
        xlInsideVertical = 11, xlInsideHorizontal = 12
    }

    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }

    public enum XlListObjectSourceType { xlSrcRange = 1 }

    /// <summary>
    /// Excel's XlYesNoGuess also has xlYes and xlGuess; this stub defines only xlNo.
    /// </summary>
    public enum XlYesNoGuess { xlNo = 2 }

    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }

    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }

    public enum XlPattern
    {
        xlPatternChecker = 9, xlPatternGray16 = 17, xlPatternGray25 = -4124, xlPatternGray8 = 18, xlPatternLightDown = 13,
        xlPatternLightHorizontal = 11, xlPatternLightUp = 14, xlPatternNone = -4142, xlPatternSolid = 1
    }

    public enum XlDVType { xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3, xlValidateTextLength = 6 }

    public enum XlDVAlertStyle { xlValidAlertStop = 1 }

    public enum XlFormatConditionOperator { xlBetween = 1, xlEqual = 3, xlGreaterEqual = 7, xlLessEqual = 8 }

    public enum XlLookAt { xlWhole = 1, xlPart = 2 }

    /// <summary>
    /// Excel's XlSearchDirection also has xlPrevious, which this stub lacks, so a backward search
    /// has no named value here.
    /// </summary>
    public enum XlSearchDirection { xlNext = 1 }

    public enum XlFindLookIn { xlFormulas = -4123, xlValues = -4163 }

    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }

    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public enum XlPlacement { xlFreeFloating = 3 }

    public enum XlDirection { xlDown = -4121, xlToRight = -4161, xlUp = -4162 }

    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }

    public enum XlPasteType { xlPasteAll = -4104, xlPasteValues = -4163, xlPasteFormats = -4122 }

    public enum XlSheetType { xlWorksheet = -4167 }

    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140 }

    public enum XlSaveAsAccessMode { xlExclusive = 3 }

    public enum XlEnableSelection { xlNoRestrictions = 0, xlUnlockedCells = 1 }

    public enum XlFileFormat { xlWorkbookNormal = -4143 }

    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2 }

    public enum XlBorderWeight { xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlPlatform { xlWindows = 2 }

    public enum XlCellType { xlCellTypeComments = -4144 }

    public enum XlCommentDisplayMode { xlCommentIndicatorOnly = -1 }

    public enum XlCalculation { xlCalculationAutomatic = -4105 }
}
