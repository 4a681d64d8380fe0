namespace ZenvaNia.Classes
{
    /// <summary>
    /// Precondition of a calculation rule: up to two cells, each named by its row and column label,
    /// with the value each must hold, on one layout of one sheet.
    /// </summary>
    class PreCondition
    {
        private string colLabel1;
        private string rowLabel1;
        private string value1;
        private string colLabel2;
        private string rowLabel2;
        private string value2;
        private string sheet;
        private string layoutName;
        public string ColLabel1 { get => colLabel1; set => colLabel1 = value; }
        public string RowLabel1 { get => rowLabel1; set => rowLabel1 = value; }
        public string Value1 { get => value1; set => value1 = value; }
        public string ColLabel2 { get => colLabel2; set => colLabel2 = value; }
        public string RowLabel2 { get => rowLabel2; set => rowLabel2 = value; }
        public string Value2 { get => value2; set => value2 = value; }
        public string sheetName { get => sheet; set => sheet = value; }
        public string LayoutName { get => layoutName; set => layoutName = value; }
    }

    /// <summary>
    /// Left-hand side of a calculation rule: the cell named by its row and column label in a
    /// layout, and the multiplier applied to its value.
    /// </summary>
    class LHS
    {
        private string colLabel;
        private string rowLabel;
        private string multiply;
        private string layoutName;
        public string ColLabel { get => colLabel; set => colLabel = value; }
        public string RowLabel { get => rowLabel; set => rowLabel = value; }
        public string multiplier { get => multiply; set => multiply = value; }
        public string LayoutName { get => layoutName; set => layoutName = value; }
    }

    /// <summary>
    /// Right-hand side of a calculation rule, named the same way as the left-hand side.
    /// </summary>
    class RHS
    {
        private string colLabel;
        private string rowLabel;
        private string multiply;
        private string layoutName;
        public string ColLabel { get => colLabel; set => colLabel = value; }
        public string RowLabel { get => rowLabel; set => rowLabel = value; }
        public string multiplier { get => multiply; set => multiply = value; }
        public string LayoutName { get => layoutName; set => layoutName = value; }
    }

    /// <summary>
    /// The comparison of a calculation rule (its Type attribute).
    /// </summary>
    class Operator
    {
        private string operatorType;
        public string Type { get => operatorType; set => operatorType = value; }
    }
}
