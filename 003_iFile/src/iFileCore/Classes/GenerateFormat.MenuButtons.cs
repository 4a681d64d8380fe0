/*
 * Builds and handles the clickable picture buttons that GenerateFormat places on Excel worksheets:
 * a top menu strip on each active sheet and an introduction screen with language switches. Each
 * Create method adds one image through AddControlToWorksheet with a click handler and returns the
 * right edge, so the next button starts from there. The Cmd handlers run on click; most first pass
 * through the switch-view validation window and stop if it declines. The language handlers write
 * the chosen code into CommonData, the taxonomy loader and the launcher screen, then relabel the
 * sheets and store it in the filing information data.
 */
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.UI.UserControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {

        #region MemberVariables
        #endregion

        #region LegendCode
        /// <summary>
        /// Places the legend button 10 points right of margin and 10 down, 42 high and
        /// ToolboxImgWidth wide, wired to CmdLegendBtn_Click; returns its right edge as an int so
        /// the caller can chain the next button.
        /// </summary>
        public int CreateLegendImage(Worksheet ws, int margin, bool forEnglish)
        {
            int pResult = 0;
            int rImageLeft = margin + 10;
            int rImageTop = 10;

            float menuIconHeight = 42;
            string imgNamePath;

            if (forEnglish == false)
            {
                imgNamePath = CommonData.iFileFolder + @"\Images\Legend.png";
            }
            else
            {
                imgNamePath = CommonData.iFileFolder + @"\Images\Legend.png";
            }

            AddControlToWorksheet(imgNamePath, "LegendBtn", rImageLeft, rImageTop, ToolboxImgWidth, menuIconHeight, ws, CmdLegendBtn_Click);

            // For a margin of 180, the image sits at 190 and the returned edge is 190 plus
            // ToolboxImgWidth.
            pResult = Convert.ToInt32(rImageLeft + ToolboxImgWidth);

            return pResult;
        }

        #endregion
        #region HomeCode
        /// <summary>
        /// Same layout as the legend button but 8 points from the top, with CmdHomeBtn_Click as the
        /// handler; returns the right edge for the next button.
        /// </summary>
        public int CreateHomeImage(Worksheet ws, int margin, bool forEnglish)
        {
            int pResult = 0;
            int rImageLeft = margin + 10;
            int rImageTop = 8;

            float menuIconHeight = 42;
            string imgNamePath;

            if (forEnglish == false)
            {
                imgNamePath = CommonData.iFileFolder + @"\Images\Home.png";
            }
            else
            {
                imgNamePath = CommonData.iFileFolder + @"\Images\Home.png";
            }

            AddControlToWorksheet(imgNamePath, "HomeBtn", rImageLeft, rImageTop, ToolboxImgWidth, menuIconHeight, ws, CmdHomeBtn_Click);

            pResult = Convert.ToInt32(rImageLeft + ToolboxImgWidth);

            return pResult;
        }
        #endregion

        #region GeneralCommon
        /// <summary>
        /// Removes the top-menu shapes by name so CreateTopMenuButtons can redraw them without
        /// duplicates.
        /// </summary>
        public void DeleteToolboxShapes(Worksheet ws)
        {
            List<string> shapesNames = new List<string>();
            shapesNames.Add("HomeBtn");
            shapesNames.Add("LegendBtn");
            shapesNames.Add("ToolboxBtn");

            shapesNames.Add("HelpBtn");


            foreach (string snIndex in shapesNames)
            {
                Shape shape = null;
                try
                {
                    // Shapes.Item throws when no shape has that name; the catch leaves shape null
                    // so missing buttons are skipped quietly.
                    shape = ws.Shapes.Item(snIndex) as Shape;
                }
                catch
                {
                    //Don't show errors.
                }
                if (shape != null)
                {
                    shape.Delete();
                }
            }
        }

        /// <summary>
        /// Deletes every shape on the sheet, not just named ones, so the introduction screen is
        /// rebuilt from nothing.
        /// </summary>
        public void DeleteIntroductionShapes(Worksheet ws)
        {
            foreach (Shape shape in ws.Shapes)
            {
                if (shape != null)
                {
                    shape.Delete();
                }
            }
        }

        /// <summary>
        /// Lays out the introduction sheet: a background picture, a create-filing button and two
        /// language buttons, with the highlighted image on the button matching forEnglish.
        /// </summary>
        public void CreateIntroductionButtons(Worksheet ws, bool forEnglish)
        {
            DeleteIntroductionShapes(ws);

            Range rg = ws.Range["A1"];
            int left = Convert.ToInt32(rg.Left);
            int top = Convert.ToInt32(rg.Top);

            // The background image is anchored at A1 and fixed at 1300 by 550 points.
            Shape picture = ws.Shapes.AddPicture(
            (forEnglish == false ? CommonData.iFileFolder + @"\Images\ImageArabic.png" : CommonData.iFileFolder + @"\Images\ImageEnglish.png"),
            Microsoft.Office.Core.MsoTriState.msoFalse,
            Microsoft.Office.Core.MsoTriState.msoCTrue,
            left,
            top,
            1300,
            550);

            picture.Name = "IntroImage";
            // Sent to the back so the buttons added after it stay on top and clickable.
            picture.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendToBack);

            int rImageLeft = Convert.ToInt32(ws.Range["J17"].Left);
            int rImageTop = Convert.ToInt32(ws.Range["J17"].Top);
            float menuIconHeight =44;
            string imgNamePath = (forEnglish == false ? CommonData.iFileFolder + @"\Images\CreateFilingAr.png" : CommonData.iFileFolder + @"\Images\CreateFiling.png");
             
            // Create-filing button at J17, 98 wide and 44 high.
            AddControlToWorksheet(imgNamePath, "CreateFilingBtn", rImageLeft, rImageTop, 98, menuIconHeight, ws, CmdIntroductionBtn_Click);

            rg = ws.Range["P4"];
            rImageLeft = Convert.ToInt32(rg.Left);
            rImageTop = Convert.ToInt32(rg.Top);
            imgNamePath = (forEnglish == false ? CommonData.iFileFolder + @"\Images\ImageEnglishBtn.png" : CommonData.iFileFolder + @"\Images\ImageEnglishBtn-highlighted.png");
            
            // Language buttons are half the icon height, 22 points, and 80 wide.
            AddControlToWorksheet(imgNamePath, "EnglishBtn", rImageLeft, rImageTop, 80, menuIconHeight/2, ws, CmdEnglishLanguageBtn_Click);

            rg = ws.Range["Q4"];
            // The second language button takes Q4's top but its left is the first button's left
            // plus 80, so the two sit edge to edge whatever Q4's position.
            rImageLeft = rImageLeft+80;
            rImageTop = Convert.ToInt32(rg.Top);
            imgNamePath = (forEnglish == false ? CommonData.iFileFolder + @"\Images\ImageArabicBtn-highlighted.png" : CommonData.iFileFolder + @"\Images\ImageArabicBtn.png");

            AddControlToWorksheet(imgNamePath, "ArabicBtn", rImageLeft, rImageTop, 80, menuIconHeight / 2, ws, CmdArabicLanguageBtn_Click);
        }

        /// <summary>
        /// With wsC null, redraws the menu on every active sheet, unlocking and relocking each
        /// around the change; with a sheet given, only that sheet is redrawn and the lock state is
        /// left to the caller.
        /// </summary>
        public void CreateTopMenuButtons(Worksheet wsC)
        {
            #region Fixing Toolbox Shapes and Header Height
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (wsC != null)
                {
                    if (ws.Name != wsC.Name)
                    {
                        continue;
                    }
                }
                SheetDetails sd = new SheetDetails(ws.Name);
                // Sheets whose SheetDetails is not active get no menu.
                if (sd == null || sd.IsActive == false)
                {
                    continue;
                }
                if (wsC == null)
                {
                    Startup.UnlockAllSheets(ws.Name);
                }

                DeleteToolboxShapes(ws);

                Range rg = ws.Range["A1"];
                // The first row is resized to HdrRowHeight so the header strip fits the buttons
                // drawn over it.
                rg.EntireRow.RowHeight = HdrRowHeight;

                // Buttons start 180 points from the left; each Create call returns the edge the
                // next one is offset from.
                int currLeft = 180;

                currLeft = CreateHomeImage(ws, currLeft, CommonData._ToolLanguage == "en");

                currLeft = CreateToolBoxImage(ws, currLeft, CommonData._ToolLanguage == "en");

                currLeft = CreateHelpImage(ws, currLeft, CommonData._ToolLanguage == "en");

                currLeft = CreateLegendImage(ws, currLeft, CommonData._ToolLanguage == "en");

                if (wsC == null)
                {
                    Startup.LockAllSheets(ws.Name);
                }

                // A named sheet is handled once, so the loop can stop.
                if (wsC != null)
                {
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds the introduction buttons on the sheet named Introduction in the current
        /// language; an empty or null language counts as English.
        /// </summary>
        public void AddIntroductionImageButton()
        {

            Worksheet wsView = CommonData._WORKBOOK.Sheets["Introduction"] as Worksheet;
            Startup.UnlockAllSheets(wsView.Name);
            // A language code other than empty, "en" or "ms" creates no buttons, though the sheet
            // is still unlocked and relocked.
            if (string.IsNullOrEmpty(CommonData._ToolLanguage) || (CommonData._ToolLanguage == "en"))
            {
                CreateIntroductionButtons(wsView, true);
            }
            else if ((CommonData._ToolLanguage == "ms"))
            {
                CreateIntroductionButtons(wsView, false);
            }
            Startup.LockAllSheets(wsView.Name);
        }

        #region Command Execution
        /// <summary>
        /// Opens filing information editing once the validation window allows leaving the view.
        /// </summary>
        private void CmdIntroductionBtn_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            CommonData.EditFilingInformation();
        }

        /// <summary>
        /// Switching to the language already in use only shows a message; otherwise the code is set
        /// in three places before the labels are refreshed.
        /// </summary>
        public void CmdEnglishLanguageBtn_Click()
        {
            if (CommonData._ToolLanguage == "en")
            {
                MsgBox.Show("Workbook is already open in 'English' Language", MessageBoxIcon.Information);
                return;
            }
            CommonData._ToolLanguage = "en";
            TaxonomyLoader.TaxonomyManaging.language = "en";
            FilingInformation.LauncherScreen.ToolLanguage = "en";
            CallChangeLabel();
        }

        /// <summary>
        /// Sets the tool language to "ms" in the same three places as the English handler, or
        /// reports that it is already in use.
        /// </summary>
        public void CmdArabicLanguageBtn_Click()
        {
            if (CommonData._ToolLanguage == "ms")
            {
                MsgBox.Show("Workbook is already open in 'Bahasa Malaysia' Language", MessageBoxIcon.Information);
                return;
            }
            CommonData._ToolLanguage = "ms";
            TaxonomyLoader.TaxonomyManaging.language = "ms";
            FilingInformation.LauncherScreen.ToolLanguage = "ms";
            CallChangeLabel();
        }

        /// <summary>
        /// Applies CommonData._ToolLanguage to the sheet labels, reloads the navigator sheet, then
        /// saves the code under ToolLanguageId in the filing information data.
        /// </summary>
        public void CallChangeLabel()
        {
            SelectSheetCtrlHelper ssHelper = new SelectSheetCtrlHelper();
            ssHelper.ChangeLabelsForLanguage(CommonData._ToolLanguage,true);
            Startup startup = new Startup();
            startup.ReloadNavigatorSheet();

             // The whole dictionary is read, one entry replaced and written back, so the other
             // filing values are kept.
             Dictionary<string, string> filingInfo = iFile.iFileCore.Classes.FilingInformationElementData.GetData();
            filingInfo[iFile.iFileCore.Classes.FilingInfoConstant.ToolLanguageId] = CommonData._ToolLanguage;
            iFile.iFileCore.Classes.FilingInformationElementData.SetData(filingInfo);
        }

        /// <summary>
        /// Goes to cell A1 of the sheet named Content Page.
        /// </summary>
        private void CmdHomeBtn_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            Worksheet wsView = CommonData._WORKBOOK.Sheets["Content Page"] as Worksheet;
            wsView.Select();
            Range rg = wsView.Range["A1"];
            rg.Select();
        }





        /// <summary>
        /// Runs the Help command on the shared standard toolbox instance.
        /// </summary>
        private void CmdHelpBtn_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            var stb = iFile.iFileCustom.UI.UserControls.StandardToolBox.GetStandardToolbox();
            stb.ExecuteCommand("Help");
        }

        /// <summary>
        /// Runs the XbrlToolBox command on the shared standard toolbox instance.
        /// </summary>
        private void CmdToolBoxBtn_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            var stb = iFile.iFileCustom.UI.UserControls.StandardToolBox.GetStandardToolbox();
            stb.ExecuteCommand("XbrlToolBox");
        }

        /// <summary>
        /// Keeps a single legend window: any open FrmLegend is closed before a new one is shown at
        /// the mouse pointer.
        /// </summary>
        private void CmdLegendBtn_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            Form pOpenForm = System.Windows.Forms.Application.OpenForms["FrmLegend"];
            if (pOpenForm != null)
            {
                pOpenForm.Close();
            }

            FrmLegend uiRef = new FrmLegend();
            uiRef.TopMost = true;
            System.Drawing.Point pPoint = Cursor.Position;
            uiRef.Location = new System.Drawing.Point(pPoint.X, pPoint.Y);
            uiRef.ShowInTaskbar = false;
            // The pointer is moved 6 pixels right and down, onto the new form's top-left corner.
            Cursor.Position = new System.Drawing.Point(pPoint.X + 6, pPoint.Y + 6);
            uiRef.Show();
        }

        /// <summary>
        /// Opens the active EditXbrlData window unless startup data has been saved, in which case
        /// BP02_01_EM31 is shown instead.
        /// </summary>
        private void CmdImportData_Click()
        {
            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            var isStartupSaved = CommonData.StartupDataSaved();
            if (isStartupSaved)
            {                
                MsgBox.Show(MessageResource.BP02_01_EM31, MessageBoxIcon.Information);
                return;
            }

            EditXbrlData bMain = EditXbrlData.GetActiveInstance();
            bMain.Show();
        }


        /// <summary>
        /// First sets the OpenBtn shape on the active sheet to 78 by 78, ignoring any error, then
        /// follows the same path as CmdImportData_Click.
        /// </summary>
        private void CmdOpenBtn_Click()
        {
            try
            {
                Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                Shape shape = null;
                // Null entries are skipped and the search stops at the first shape named OpenBtn.
                foreach (Shape shapeI in ws.Shapes)
                {
                    if (shapeI == null)
                    {
                        continue;
                    }

                    if (shapeI.Name == "OpenBtn")
                    {
                        shape = shapeI;
                        break;
                    }
                }
                if (shape != null)
                {
                    shape.Height = 78;
                    shape.Width = 78;

                }
            }
            catch
            {
            }

            if (!SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
            {
                return;
            }
            var isStartupSaved = CommonData.StartupDataSaved();
            if (isStartupSaved)
            {               
                MsgBox.Show(MessageResource.BP02_01_EM31, MessageBoxIcon.Information);
                return;
            }

            EditXbrlData bMain = EditXbrlData.GetActiveInstance();
            bMain.Show();
        }
        #endregion
        #endregion

    }
}
