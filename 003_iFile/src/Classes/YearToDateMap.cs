/*
 * Groups column names under one layout name; the constructor creates an empty Columns list, so
 * callers can add to it at once unless they later assign null.
 */
using System.Collections.Generic;
namespace iFile.Classes
{
    public class YearToDateMap
    {
        private string m_LayoutName;
        public string LayoutName
        {
            get { return m_LayoutName; }
            set { m_LayoutName = value; }
        }

        private List<string> m_Columns;
        public List<string> Columns
        {
            get { return m_Columns; }
            set { m_Columns = value; }
        }

        public YearToDateMap()
        {
            Columns = new List<string>();
        }
    }
}
