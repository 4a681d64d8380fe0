using System.Linq;
using Xunit;
namespace FilingInformation.Tests
{
    public class Diag
    {
        [Fact]
        public void Elements()
        {
            string s = "";
            UiThread.Run(() => {
                var win = QuestionnaireTests.OpenQuestionnaire("FS", "en");
                s += string.Join(";", ScopeFilterMgmt._ELEMENTLIST.Select(k => k.Key + "=" + string.Join(",", k.Value))) + "\n";
                s += string.Join(";", ScopeFilterMgmt._SCOPEFILTER.Select(k => k.ElID + ":" + string.Join(",", k.Val) + ":" + k.FilterRow.Count)) + "\n";
                var c = (System.Windows.Forms.DataGridViewComboBoxCell)QuestionnaireTests.Row(win, "smp_TypeOfSubmission").Cells["Values"];
                s += c.DataSource.GetHashCode() + " " + string.Join(",", (System.Collections.Generic.List<string>)c.DataSource);
                win.CalculateDataForAllRows(null);
                s += "\n" + string.Join(",", (System.Collections.Generic.List<string>)c.DataSource);
            });
            System.IO.File.WriteAllText("/tmp/diag.txt", s);
        }
    }
}
