/*
 * Adds or removes serial-note placeholders on the layouts of a worksheet, and also writes the
 * notes typed into them to XML and reads them back. ShowSerialToNote inserts a #SERIAL#
 * placeholder beside or above each layout's primary elements and restores saved placeholder info.
 * HideSerialToNote saves that info before deleting the placeholders, so it survives a hide
 * followed by a show. Both unlock the sheets first and lock them again before returning.
 * ReturnSerialNotes builds a SerialNotes document across active sheets and retries sheets that
 * fail. ReadSerialToNote turns one ExtendedLink of such a document back into PrimaryElement
 * objects, undoing the HTML encoding applied when writing.
 */
namespace iFile.iFileCore.Classes
{
  using Excel = Microsoft.Office.Interop.Excel;
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Linq;
  using iFile.iFileCore.Classes;
  using iFile.iFileCustom.Utility;
  using System.Xml.Linq;
  using Microsoft.Office.Interop.Excel;

  /// <summary>
  /// This class is used for business logic for Serial To Notes
  /// </summary>
  class SerialToNotesBL
  {
    /// <summary>
    /// This function is used for to show serial to note
    /// </summary>
    /// <param name="ws"></param>
    /// <param name="suppressWidth"></param>
    /// <returns></returns>
    public bool ShowSerialToNote(Excel.Worksheet ws, bool suppressWidth = false)
    {
      // Becomes true once a serial is added to the left or top of any layout; it is both the
      // return value and the gate for the row autofit after the loop.
      bool _retval = false;
      SheetEditorBL _seBL = new SheetEditorBL();
      SheetDetails _shDet = _seBL.GetSheetDetails(ws.Name, true, true);
      LayoutEditorBL _leBL = new LayoutEditorBL();
      Startup.UnlockAllSheets(ws.Name);

      // The layouts are walked in the reverse of the order GetSheetDetails returns them.
      _shDet.Layouts.Reverse();

      Boolean _showCmpnyLbl = false;
      // Convert.ToBoolean returns false when the setting is absent, so text-block layouts are then
      // skipped; a value that is not "True" or "False" text throws a FormatException.
      _showCmpnyLbl = Convert.ToBoolean(ConfigurationManager.AppSettings["ShowCmpnyLblForTextblock"]);

      for (int _lytCount = 0; _lytCount < _shDet.Layouts.Count; _lytCount++)
      {
        // Text templates (LytTpl) are always skipped; text blocks (LytTxb) are processed only when
        // ShowCmpnyLblForTextblock is true.
        LayoutDetails _lytDet = _shDet.Layouts[_lytCount];

        // If not textblock or not text template
        if ((_showCmpnyLbl || !(_lytDet.LayoutType == "LytTxb")) && !(_lytDet.LayoutType == "LytTpl"))
        {
          // If serial to note already present, do not add
          // Below lines are to make sure that the serials are added for primary elements, and not for element rows

          // Add serial to left
          //If has primary element(prim) to the left, add serial.
          if (_lytDet.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left).Count > 0 && _lytDet.LeftPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#") == null)
          {
            // Runs only when a #PRIM# sits in the left region and no left #SERIAL# exists yet, so
            // repeated calls add no duplicate. The serial goes in the table's first row, one
            // column left of the table start: a table starting at column D gets its serial in
            // column C.
            _leBL.AddPlaceholderToLayout("#SERIAL#", false, ref _lytDet, ref ws, _lytDet.TablePlaceholder.StartRow,
              ExtensionMethods.Chr(ExtensionMethods.Asc(_lytDet.TablePlaceholder.StartCol) - 1),
              PlaceholderType.Left);


            // Resets column widths and copies the shading and text format onto the new serial
            // cells; see ReFormat.
            ReFormat(ref ws, ref _lytDet, "#SERIAL#", suppressWidth);
            _retval = true;
          }

          // Add serial above
          if (_lytDet.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Top).Count > 0 && _lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#") == null)
          {
            // Runs only when a #PRIM# sits in the top region with no top #SERIAL#. The serial row
            // comes from the primary user label if there is one, otherwise from the primary
            // element itself, and the serial starts at the table's first column.
            List<Placeholder> _plcs = _lytDet.TopPlaceholders();
            int _startRow;
            // Get the primary element
            Placeholder _primEle = _plcs.Find(p => p.PlaceholderId == "#PRMUSRLBL#");
            if (_primEle != null)
            {
              _startRow = _primEle.StartRow;
            }
            else
            {
              Placeholder _prim = _plcs.Find(p => p.PlaceholderId == "#PRIM#");
              _startRow = _prim.StartRow;
            }
            _leBL.AddPlaceholderToLayout("#SERIAL#", false, ref _lytDet, ref ws, _startRow,
                    _lytDet.TablePlaceholder.StartCol, PlaceholderType.Top);

            // Looked up again after the add so the cell address is the one AddPlaceholderToLayout
            // actually placed.
            Placeholder _topser = _lytDet.TopPlaceholders().Find(p => p.PlaceholderId == "#SERIAL#");

            // The row is made 22 high, centred, and given the text format "@" so serial entries
            // stay as typed text instead of being converted to numbers.
            if (_topser != null)
            {
              ((Excel.Worksheet)ws).Range[_topser.StartCol + _topser.StartRow].EntireRow.RowHeight = 22;
              ((Excel.Worksheet)ws).Range[_topser.StartCol + _topser.StartRow, _topser.EndCol + _topser.EndRow].HorizontalAlignment = XlHAlign.xlHAlignCenter;
              ((Excel.Worksheet)ws).Range[_topser.StartCol + _topser.StartRow, _topser.EndCol + _topser.EndRow].NumberFormat = "@";
            }

            _retval = true;
          }

          // If root layout, no need to show the shaded colors on serial to notes column
          if (!_lytDet.IsRoot)
          {
            // Only the first #SERIAL# found in any region is shaded with a light-down pattern and
            // locked; root layouts keep their serial cells unshaded.
            Placeholder _topser = _lytDet.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
            if (_topser != null)
            {
              ((Excel.Worksheet)ws).Range[_topser.StartCol + _topser.StartRow, _topser.EndCol + _topser.EndRow].Interior.Pattern = XlPattern.xlPatternLightDown;
              ((Excel.Worksheet)ws).Range[_topser.StartCol + _topser.StartRow, _topser.EndCol + _topser.EndRow].Locked = true;
            }
          }
          // Three columns past the table's last column, e.g. EndCol F gives I.
          string _cellEnd = ExtensionMethods.Chr(ExtensionMethods.Asc(_lytDet.TablePlaceholder.EndCol) + 3);

          // Sets width 22 on every column from the table start through that extra column;
          // ShrinkToFit is then cleared on the extra column over the table rows whether or not
          // widths are suppressed.
          if (!suppressWidth)
          {
            ((Excel.Worksheet)ws).Range[_lytDet.TablePlaceholder.StartCol + _lytDet.TablePlaceholder.StartRow,
              _cellEnd + _lytDet.TablePlaceholder.EndRow].EntireColumn.ColumnWidth = 22;
          }
          ((Excel.Worksheet)ws).Range[_cellEnd + _lytDet.TablePlaceholder.StartRow,
            _cellEnd + _lytDet.TablePlaceholder.EndRow].ShrinkToFit = false;

          // Restores placeholder info that HideSerialToNote stored through SaveLayoutPlcInfo
          // before it deleted the serial.
          SavePlcInfoBL _saveTooltipInfoBL = new SavePlcInfoBL();
          _saveTooltipInfoBL.RestoreLayoutPlcInfo(ref ws, ref _lytDet, "#SERIAL#");
        }
      }
      CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(_shDet, ws);

      // Autofit applies only when a serial was actually added and widths are not suppressed, and
      // only for sheets whose extended link is listed in CommonData._AdjSheetWidth.
      if (_retval && !suppressWidth)
      {
        if (CommonData._AdjSheetWidth != null && CommonData._AdjSheetWidth.Count > 0)
        {
          if (CommonData._AdjSheetWidth.Contains(_shDet.ExtendedLink))
          {
            // Sheet details are fetched again because the earlier copy had its layouts reversed
            // and was read before the serials were added.
            _shDet = _seBL.GetSheetDetails(ws.Name, true, true);
            if (_shDet.Layouts != null && _shDet.Layouts.Count > 0)
            {
              for (Int32 _lytCount = 0; _lytCount < _shDet.Layouts.Count; _lytCount++)
              {
                LayoutDetails _lytDet = _shDet.Layouts[_lytCount];
                if (_lytDet != null)
                {
                  // For layouts with a #DOM# on the left, autofits the row just above the table: a
                  // table starting at row 10 autofits row 9.
                  if (_lytDet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0)
                  {
                    ((Excel.Worksheet)ws).Range[_lytDet.StartCol + (_lytDet.TablePlaceholder.StartRow - 1)].EntireRow.AutoFit();
                  }
                }
              }
            }
          }
        }
      }

      Startup.LockAllSheets(ws.Name);
      return _retval;
    }

    /// <summary>
    /// This function is used for to hide serial to note
    /// </summary>
    /// <param name="curWs"></param>
    /// <param name="suppressWidth"></param>
    /// <returns></returns>
    public bool HideSerialToNote(Excel.Worksheet curWs, bool suppressWidth = false)
    {
      // True once at least one #SERIAL# placeholder has been deleted from any layout.
      bool _retval = false;
      Startup.UnlockAllSheets(curWs.Name);
      SheetEditorBL _seBL = new SheetEditorBL();
      LayoutEditorBL _leBL = new LayoutEditorBL();
      SheetDetails _shDet = _seBL.GetSheetDetails(curWs.Name, true, true);

      _shDet.Layouts.Reverse();
      SavePlcInfoBL _saveTooltipInfoBL = new SavePlcInfoBL();
      for (Int32 _lytCount = 0; _lytCount < _shDet.Layouts.Count; _lytCount++)
      {
        LayoutDetails _lytDet = _shDet.Layouts[_lytCount];
        // Text templates are skipped as in ShowSerialToNote, but text blocks are processed here
        // regardless of the ShowCmpnyLblForTextblock setting.
        if (_lytDet.LayoutType != "LytTpl")
        {
          Placeholder _serialPlc = _lytDet.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
          if (_serialPlc != null)
          {
            // Placeholder info is saved before any deletion so a later ShowSerialToNote can
            // restore it with RestoreLayoutPlcInfo.
            _saveTooltipInfoBL.SaveLayoutPlcInfo(ref curWs, ref _lytDet, "#SERIAL#");
          }

          // A layout can hold a left and a top #SERIAL#, so the list is searched again after each
          // delete until none remain.
          while (_serialPlc != null)
          {
            _leBL.DeletePlaceholderFromLayout(ref curWs, ref _lytDet, ref _serialPlc);
            _serialPlc = _lytDet.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
            _retval = true;
          }

          if (!suppressWidth)
          {
            ((Excel.Worksheet)curWs).Range[_lytDet.TablePlaceholder.StartCol + _lytDet.TablePlaceholder.StartRow,
              _lytDet.TablePlaceholder.EndCol + _lytDet.TablePlaceholder.EndRow].EntireColumn.ColumnWidth = 22;
          }
        }
      }
      CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(_shDet, curWs);
      Startup.LockAllSheets(curWs.Name);
      return _retval;
    }

    /// <summary>
    /// This function is used for to read xml and returns it serial notes 
    /// </summary>
    /// <param name="xDoc"></param>
    public List<PrimaryElement> ReadSerialToNote(XDocument xDoc, String exLink)
    {
      String _stg = string.Empty;
      // Fills _stg through the ref argument and returns the ELR parts that take that prefix; a
      // stored label role whose ELR part is in the list is rebuilt below as _stg plus that part.
      List<String> _retrPrefix = CommonData.GetCustomLabelRoleElrParts(ref _stg);
      List<PrimaryElement> _primEles = new List<PrimaryElement>();

      if (xDoc != null)
      {
        // ExtendedLink entries are matched by the ELR part of their Name, not the full name, and
        // only the first match is read; a null document or no match yields an empty list.
        List<XElement> _element = xDoc.Descendants("ExtendedLink").Where(ele => ele.Attribute("Name").Value.ElrPart() == exLink.ElrPart()).ToList();

        if (_element != null && _element.Count > 0)
        {
          foreach (XElement _eleXml in _element[0].Nodes())
          {
            PrimaryElement _primEle = new PrimaryElement();
            _primEle.LabelRole = _eleXml.Attribute("LabelRole").Value;
            if (_retrPrefix.Contains(_primEle.LabelRole.ElrPart()))
              _primEle.LabelRole = _stg + _primEle.LabelRole.ElrPart();
            // Undoes the HtmlEncode applied in CallReturnSerialNotesMultiple when the note was
            // written.
            _primEle.SerialNote = System.Web.HttpUtility.HtmlDecode(_eleXml.Attribute("serialNote").Value);
            _primEle.ElHref = _eleXml.Attribute("href").Value;
            _primEles.Add(_primEle);
          }
        }
      }
      return _primEles;
    }

    /// <summary>
    /// This function is used for to Return Serial Notes
    /// </summary>
    public XDocument ReturnSerialNotes(List<string> SheetsForNotesCompanyLabel)
    {
      ThisWorkbook thisWorkbook = CommonData._WORKBOOK;
      XDocument allSheetSerialNotes = new XDocument();
      XElement root = new XElement("SerialNotes");
      allSheetSerialNotes.Add(root);

      List<String> allSheets = new List<string>();
      SheetEditorBL sheetEditorBL = new SheetEditorBL();
      // A sheet is skipped when its upper-cased name is in _LOCKEDSHEETNAMES, when a filter list
      // is given without its name, or when it has no active sheet details; a null filter list lets
      // every other sheet through.
      foreach (Excel.Worksheet item in CommonData._WORKBOOK.Worksheets)
      {
        if (CommonData._LOCKEDSHEETNAMES.Contains(item.Name.ToUpper()))
        {
          continue;
        }
        if (SheetsForNotesCompanyLabel != null)
        {
          if (!SheetsForNotesCompanyLabel.Contains(item.Name))
          {
            continue;
          }
        }

        SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(item.Name, false, false);
        if (sheetDetails == null || (sheetDetails != null && !sheetDetails.IsActive))
        {
          continue;
        }
        allSheets.Add(item.Name);
      }

      int _totalTry = 0;
      Exception _exceptionErr = null;
      // Each pass returns only the sheets that threw, so later passes retry just those, and at
      // most five passes run. Example: of sheets A, B and C, if B throws once and then succeeds,
      // pass two processes only B and the loop ends.
      while (_totalTry < 5 && allSheets.Count > 0)
      {
        allSheets = CallReturnSerialNotesMultiple(allSheets, ref root, ref _exceptionErr);
        _totalTry += 1;
      }

      // Sheets still failing after five passes are logged with the last exception caught and
      // listed in a message box; the document is returned with whatever was collected.
      if (allSheets.Count > 0)
      {
        ApplicationLog.WriteLog(_exceptionErr);
        ApplicationLog.WriteLog(_exceptionErr);
        MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "SerialNotes failed for: " + Environment.NewLine
          + String.Join(",", allSheets.ToArray()), _exceptionErr);
      }

      return allSheetSerialNotes;
    }

    private List<String> CallReturnSerialNotesMultiple(List<string> allSheets, ref XElement root, ref Exception expection)
    {
      List<String> retSheetNames = new List<string>();
      foreach (String wsName in allSheets)
      {
        try
        {
          // The whole per-sheet step sits inside try, so a failing sheet is recorded and the rest
          // of the list still runs.
          Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[wsName] as Excel.Worksheet;

          SheetDetails sheetDetails = new SheetDetails(ws.Name);
          SerialNotes serialNotes = new SerialNotes();

          // Sheets without an extended link add nothing and count as done, not failed.
          if (!String.IsNullOrEmpty(sheetDetails.ExtendedLink))
          {
            List<PrimaryElement> primEles = serialNotes.GetSerialToNotes(ws);
            XElement exLink = new XElement("ExtendedLink");
            exLink.SetAttributeValue("Name", sheetDetails.ExtendedLink);
            foreach (PrimaryElement primEle in primEles)
            {
              // Notes are HTML-encoded before being stored as an attribute; ReadSerialToNote
              // decodes them.
              primEle.SerialNote = System.Web.HttpUtility.HtmlEncode(primEle.SerialNote);
              XElement xEle = new XElement("Element");
              xEle.SetAttributeValue("href", primEle.ElHref);
              xEle.SetAttributeValue("serialNote", primEle.SerialNote);
              xEle.SetAttributeValue("LabelRole", primEle.LabelRole);
              exLink.Add(xEle);
            }
            // The ExtendedLink is attached to root only after all its elements are built, so a
            // sheet that throws part way adds nothing and a retry does not duplicate entries.
            // Links with no notes are left out.
            if (exLink.HasElements)
            {
              root.Add(exLink);
            }
          }
        }
        catch (Exception e)
        {
          // Only the latest exception is kept for the final log; the sheet name goes into the list
          // handed back for the next pass.
          expection = e;
          retSheetNames.Add(wsName);
          CommonData.GcCollect();
        }

        // Runs after every sheet, so a failed sheet triggers collection twice.
        CommonData.GcCollect();
      }
      return retSheetNames;
    }

    /// <summary>
    /// This function is used for to ReFormat
    /// </summary>
    /// <param name="ws"></param>
    /// <param name="lytDet"></param>
    /// <param name="plcId"></param>
    /// <param name="suppressWidth"></param>
    private void ReFormat(ref Excel.Worksheet ws, ref LayoutDetails lytDet, string plcId, bool suppressWidth)
    {
      // Column letters become numbers so the loop can step through each table column from start to
      // end inclusive.
      Int32 _cellStart = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
      Int32 _cellEnd = ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
      for (Int32 _i = _cellStart; _i <= _cellEnd; _i++)
      {
        if (!suppressWidth)
        {
          ((Excel.Worksheet)ws).Range[ExtensionMethods.Chr(_i) + lytDet.TablePlaceholder.StartRow].EntireColumn.ColumnWidth = 22;
        }
      }

      // Left-region serial, primary user label and dimension user label columns also get width 22.
      foreach (Placeholder item in lytDet.LeftPlaceholders())
      {
        if (item.PlaceholderId == "#SERIAL#" || item.PlaceholderId == "#PRMUSRLBL#"
         || item.PlaceholderId == "#DIMUSRLBL#")
        {
          if (!suppressWidth)
          {
            ((Excel.Worksheet)ws).Range[item.StartCol + item.StartRow].EntireColumn.ColumnWidth = 22;
          }
        }
      }

      // Primary element rows drive the shading copy; with no #PRIM#, serial cells only get
      // alignment and text format.
      Placeholder _primEle = lytDet.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
      foreach (Placeholder _plc in lytDet.Placeholders)
      {
        if (_plc.PlaceholderId == "#SERIAL#")
        {
          // Write format code
          if (_primEle != null)
          {
            Int32 _endRow = _primEle.EndRow;
            Int32 _myRow2 = _primEle.StartRow;
            for (Int32 _i = _myRow2; _i <= _endRow; _i++)
            {
              // For each primary-element row whose table start cell has colour index 15, the
              // serial cell in that row takes the same colour index and is locked; other rows are
              // left as they are.
              if ((Int32)((Excel.Worksheet)ws).Range[lytDet.TablePlaceholder.StartCol + _i].Interior.ColorIndex == 15)
              {
                ((Excel.Worksheet)ws).Range[_plc.StartCol + _i].Interior.ColorIndex = ((Excel.Worksheet)ws).Range[lytDet.TablePlaceholder.StartCol + _i].Interior.ColorIndex;
                ((Excel.Worksheet)ws).Range[_plc.StartCol + _i].Locked = true;
              }
            }
          }
          ((Excel.Worksheet)ws).Range[_plc.StartCol + _plc.StartRow, _plc.EndCol + _plc.EndRow].HorizontalAlignment = XlHAlign.xlHAlignCenter;
          ((Excel.Worksheet)ws).Range[_plc.StartCol + _plc.StartRow, _plc.EndCol + _plc.EndRow].NumberFormat = "@";
        }
      }

    }

  }
}
