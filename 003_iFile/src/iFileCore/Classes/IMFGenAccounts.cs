/*
 * Plain data classes describe a show/hide rule tree built around a question and its answer. A
 * ScopingQuestionForShowHide holds child questions and a list of sheet entries, and each sheet
 * entry holds the cells it names by primary and dimension element. The constructors start every
 * list empty, so callers can add items straight away. The list setters accept any value, including
 * null, so readers cannot rely on a list existing once it has been replaced.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

namespace iFile.iFileCore.Classes {
    public class ScopingQuestionForShowHide {
        private string question;
        private string answer;
        private string elementId;

        public string Question {
            get { return question; }
            set { question = value; }
        }

        public string Answer {
            get { return answer; }
            set { answer = value; }
        }

        public string ElementId {
            get { return elementId; }
            set { elementId = value; }
        }


        private List<ChildQuestion> childQuestions;

        public List<ChildQuestion> lstChildQuestion {
            get { return childQuestions; }
            set { childQuestions = value; }
        }


        private List<SheetRowsColumnsToHide> sheetRowColToHide;

        public List<SheetRowsColumnsToHide> lstSheetRowColToHide
        {
            get { return sheetRowColToHide; }
            set { sheetRowColToHide = value; }
        }

        /// <summary>
        /// Both lists start empty, so a new question can take child questions and sheet entries
        /// through Add without a null check.
        /// </summary>
        public ScopingQuestionForShowHide ()
        {
            lstChildQuestion = new List<ChildQuestion>();
            lstSheetRowColToHide = new List<SheetRowsColumnsToHide>();
        }
    }

    /// <summary>
    /// Holds the same three strings as its parent question but no lists of its own, so nesting
    /// stops one level below the top question.
    /// </summary>
    public class ChildQuestion
    {
        private string question;
        private string answer;
        private string elementId;

        public string Question {
            get { return question; }
            set { question = value; }
        }

        public string Answer {
            get { return answer; }
            set { answer = value; }
        }

        public string ElementId {
            get { return elementId; }
            set { elementId = value; }
        }
    }

    public class SheetRowsColumnsToHide {
        private string sheetName;
        private string layoutName;
        /// <summary>
        /// Only stored here: nothing in these classes reads IsCell or checks it against the
        /// contents of lstShowHideCell.
        /// </summary>
        private bool isCell;

        public string Sheetname {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public string Layoutname {
            get { return layoutName; }
            set { layoutName = value; }
        }

        public bool IsCell {
            get { return isCell; }
            set { isCell = value; }
        }


        private List<ShowHideCell> showHideCells;

        public List<ShowHideCell> lstShowHideCell
        {
            get { return showHideCells; }
            set { showHideCells = value; }
        }

        /// <summary>
        /// Starts the cell list empty, like the parent question's lists.
        /// </summary>
        public SheetRowsColumnsToHide () {
            lstShowHideCell = new List<ShowHideCell>();
        }

    }

    /// <summary>
    /// Both strings stay null until set, and nothing here requires them to be set together.
    /// </summary>
    public class ShowHideCell {
        private string primaryElement;
        private string dimensionElement;

        public string PrimaryElement {
            get { return primaryElement; }
            set { primaryElement = value; }
        }

        public string DimensionElement {
            get { return dimensionElement; }
            set { dimensionElement = value; }
        }
    }
}
