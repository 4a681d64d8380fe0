/*
 * Pairs a column name with its header text.
 */
namespace iFile.iFileCore.Classes
{
    public class ColumnInfo
    {
        public string ColumnName { get; set; }
        public string ColumnHeaderText { get; set; } 
    } 
}
