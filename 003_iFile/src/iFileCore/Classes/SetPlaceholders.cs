namespace iFile.iFileCore.Classes
{
  using Excel = Microsoft.Office.Interop.Excel;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;
  using iFile.iFileCore.Classes;
  using iFile.iFileCustom.Utility;
  using Microsoft.Office.Interop.Excel;

  /// <summary>
  /// This class is used to set placeholders
  /// </summary>
  class SetPlaceholders
  {
    /// <summary>
    /// This function is used to get placeholder layout for cell name and layout
    /// </summary>
    /// <param name="colName"></param>
    /// <param name="row"></param>
    /// <param name="plc"></param>
    /// <param name="lyt"></param>
    /// <returns></returns>
    public static bool GetPlaceholderLayoutForCell(string colName, Int32 row, ref Placeholder plc, ref LayoutDetails lyt)
    {
      // Nothing is done unless the active workbook is the add-in's own workbook.
      if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
      {
        return false;
      }

      Excel.Worksheet _ws = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
      SheetEditorBL _seBL = new SheetEditorBL();
      SheetDetails _shDet = _seBL.GetSheetDetails(_ws.Name, true, true);
      if (_shDet == null || !_shDet.IsActive)
      {
        return false;
      }

      List<LayoutDetails> _lytDets = _shDet.Layouts;
      if (_lytDets == null || _lytDets.Count == 0)
      {
        return false;
      }
      LayoutEditorBL _leBL = new LayoutEditorBL();
      // The layout is found first; the placeholder is then looked up only within that layout.
      lyt = _leBL.GetLayoutForCell(colName, row, ref _lytDets);
      if (lyt == null)
      {
        return false;
      }
      plc = _leBL.GetPlaceholderForCell(colName, row, ref lyt);
      if (plc == null)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// This function is used to set list items
    /// </summary>
    /// <param name="DomainLabels"></param>
    /// <returns></returns>
    public static string SetListItems(List<string> DomainLabels)
    {
      // Looks at columns 1 to 24 of the Data sheet for one that has room for the labels plus a
      // margin of 100 rows.
      Excel.Worksheet _wsS = CommonData._WORKBOOK.Sheets["Data"] as Excel.Worksheet;
      int _col = 1;
      int _firstempcell = 1;

      // Start searching from the first hidden column A onwards
      for (_col = 1; _col < 25; _col++)
      {
        System.Array _myArr = CommonData.ReadAllValues(((Excel.Worksheet)_wsS).Range[ExtensionMethods.Chr(_col) + "1"].EntireColumn);
        _firstempcell = 1;

        // Find first empty cell below the last used cell in column
        for (_firstempcell = _myArr.Length; _firstempcell >= 1; _firstempcell--)
        {
          // The scan runs upward from the bottom, so empty cells between earlier values are skipped.
          if (_myArr.GetValue(_firstempcell, 1) != null) break;
        }
        _firstempcell += 1;
        // For example, with 1,048,576 rows and 10 labels, the first empty cell must be below
        // 1,048,466. If no column qualifies, the loop ends with _col at 25 and column 25 is used.
        if (_firstempcell < _myArr.Length - DomainLabels.Count - 100)
        {
          break;
        }
      }

      Int32 _first = _firstempcell;

      foreach (string _DomLabel in DomainLabels)
      {
        ((Excel.Worksheet)_wsS).Range[ExtensionMethods.Chr(_col) + _firstempcell].Value2 = _DomLabel;
        _firstempcell += 1;
      }

      // Name that datasheet
      String _name = "datasheet_" + _col + "_" + _firstempcell;
      ((Excel.Worksheet)_wsS).Range[ExtensionMethods.Chr(_col) + _first, ExtensionMethods.Chr(_col) + (_firstempcell - 1)].Name = _name;

      return _name;

    }

    /// <summary>
    /// This function is used to get list items
    /// </summary>
    /// <param name="rangeName"></param>
    /// <returns></returns>
    public static List<string> GetListItems(string rangeName)
    {
      Excel.Worksheet _wsS = CommonData._WORKBOOK.Sheets["Data"] as Excel.Worksheet;

      // These two lists live on the startup sheet. _wsS is not used for the lookup, which goes
      // through the workbook names.
      if (rangeName == "UnitList" || rangeName == "ScaleList")
      {
        _wsS = CommonData._WORKBOOK.Sheets[FilingInfoConstant.StartupSheet] as Excel.Worksheet;
      }

      Excel.Range _rg = null;
      foreach (Excel.Name _name in CommonData._WORKBOOK.Names)
      {
        if (_name != null && _name.Name == rangeName)
        {
          // RefersToRange throws for names that do not point to a range; such names are skipped.
          try
          {
            _rg = _name.RefersToRange;
            break;
          }
          catch
          { }
        }
      }
      if (_rg == null)
      {
        throw new Exception(rangeName + " not found in workbook");
      }
      List<String> _lst = new List<string>();
      System.Array _myArr = CommonData.ReadAllValues(_rg);
      for (Int32 _i = 1; _i <= _myArr.Length; _i++)
      {
        String _tmpStr = "";
        if (_myArr.GetValue(_i, 1) != null)
          _tmpStr = _myArr.GetValue(_i, 1).ToString();
        // Duplicates are dropped keeping first order. Empty cells become one "" entry.
        if (!_lst.Contains(_tmpStr))
        {
          _lst.Add(_tmpStr);
        }
      }
      return _lst;
    }
  }
}
