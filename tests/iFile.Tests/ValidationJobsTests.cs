using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class ValidationJobsTests
    {
        // Job 41: with the mandatory line item (sales) left empty and the gross profit not the sum of its items, the
        // validation window lists both: the business rule on the mandatory element and the validator's calculation check.
        [Fact]
        public void ValidationListsAnEmptyMandatoryItemAndAWrongCalculation()
        {
            TestHost host = TestHost.StartNewFiling();
            // Validating, the add-in works from its own folder, as the host's is (see the generate test).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Excel.Worksheet ws = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            ws.Range["E" + Row(ws, "Cost of sales")].Value2 = "400";
            ws.Range["E" + Row(ws, "Total gross profit")].Value2 = "700";

            Timer confirm = OnMessage("Do you want to generate XBRL instance document?", "Yes");
            Control button = host.ActionsPane.Controls.Find("btnValidate", true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
            confirm.Stop();

            Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "NewValidationWindow");
            string[] errors = ((DataGridView)window.Controls.Find("dgErrorView", true).Single()).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
            Assert.Contains(errors, e => e.Contains("Please fill value for mandatory elements | ") && e.Contains("cma_Mandatory"));
            Assert.Contains(errors, e => e.Contains("Sales") && e.Contains("Statement of income"));
            Assert.Contains(errors, e => e.Contains("inconsistent with calculation") && e.Contains("GrossProfit = 700") && e.Contains("actual-sum-of-children = -400"));
            window.Close();
            host.Finish();
        }

        // The row of the statement's line item labelled so (column D).
        internal static int Row(Excel.Worksheet ws, string label)
        {
            return Enumerable.Range(1, 60).First(r => Convert.ToString(ws.Range["D" + r].Value2) == label);
        }

        static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        // Answers the message box whose text starts so with the button named, once it is open; the timer stops then.
        static Timer OnMessage(string text, string button)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
                    Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f)).StartsWith(text));
                if (box == null) return;
                timer.Stop();
                Controls(box).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            return timer;
        }
    }
}
