using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iFile.iFileCustom.UI.Forms;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.Tests
{
    public class RestoredLinesTests
    {
        // Job 34 for a company the rule repository does not hold: it has no company rules, and Auto Tag still puts the
        // table's figures in the sheet's line items (tagged from the taxonomy's labels).
        [Fact]
        public void AutoTagOfACompanyWithoutRulesLandsTheValues()
        {
            TestHost host = TestHost.StartNewFiling();
            ((Excel.Worksheet)host.Workbook.Sheets["Statementofincome"]).Activate();
            string docx = Path.Combine(Environment.CurrentDirectory, "income.docx");
            using (WordprocessingDocument doc = WordprocessingDocument.Create(docx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                W.Table table = new W.Table(new[] { new[] { "Sales", "1,250" }, new[] { "Cost of sales", "(400)" } }
                    .Select(r => new W.TableRow(r.Select(c => new W.TableCell(new W.Paragraph(new W.Run(new W.Text(c))))))));
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(table, new W.Paragraph()));
            }

            FrmHtmlEditor editor = new FrmHtmlEditor("", new DataSet(), "202401999999", "http://www.example.com/sample/2024/role/IncomeStatement",
                ",~.~:~;~(~)~/".Split('~'), 2);
            editor.OpenSelectedFileAndLoad(docx);
            Application.DoEvents();
            editor.EditorControl.Controls.OfType<RichTextBox>().Single().SelectAll();
            Control autoTag = editor.Controls.Find("buttonAutoTag", true).Single();
            autoTag.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(autoTag, new object[] { EventArgs.Empty });

            Excel.Worksheet sheet = (Excel.Worksheet)host.Workbook.Sheets["Statementofincome"];
            Assert.Equal(new[] { "1250", "-400" }, new[] { "E18", "E19" }.Select(c => Convert.ToString(sheet.Range[c].Value2)));
            Assert.DoesNotContain(host.Dialogs, d => d.Contains("Auto tagging could not be completed"));
            editor.Dispose();
            host.Finish();
        }
    }
}
