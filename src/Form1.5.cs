/*
 * Gives Form1 three pieces of behaviour: locking and greying cells in the first palfi_grid row by
 * page number, loading IDs from an Excel workbook into Xls_ID, and disposing the form's
 * components. The Load IDs button takes a file path from a dialog and passes it to Load_Xls_ID.
 * Load_Xls_ID starts Excel through interop, parses every used row and resets Autoinc_count. On any
 * failure it clears the grid and shows the exception message in xlstatus.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Microreader_Demo_Software
{
    public partial class Form1 : Form
    {

        // control the color of the palfi_grid
        void PalFICellColor()
        {
            // Any exception is swallowed and the colours stay as they were, for example when no
            // page is selected and SelectedItem is null.
            try
            {
                // Pages "1" and "2" leave only column 5 editable. Any other page unlocks columns 0
                // to 4 and locks column 5. Grey marks a read-only cell.
                if ((page_num.SelectedItem.ToString() == "1") || (page_num.SelectedItem.ToString() == "2"))
                {
                    this.palfi_grid.Rows[0].Cells[5].Style.BackColor = Color.White;
                    this.palfi_grid.Rows[0].Cells[5].ReadOnly = false;
                    for (int i = 0; i < 5; i++)
                    {
                        this.palfi_grid.Rows[0].Cells[i].Style.BackColor = Color.LightGray;
                        this.palfi_grid.Rows[0].Cells[i].ReadOnly = true;
                    }
                }
                else
                {
                    this.palfi_grid.Rows[0].Cells[5].Style.BackColor = Color.LightGray;
                    this.palfi_grid.Rows[0].Cells[5].ReadOnly = true;
                    for (int i = 0; i < 5; i++)
                    {
                        this.palfi_grid.Rows[0].Cells[i].Style.BackColor = Color.White;
                        this.palfi_grid.Rows[0].Cells[i].ReadOnly = false;
                    }
                }
            }
            catch
            {
            }
        }

        //  When Load IDs is pressed the IDs for the ID auto increment are loaded from a workbook.
        private void btnLoadXls_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel workbooks|*.xlsx;*.xls";
            if (dialog.ShowDialog() == DialogResult.OK) Load_Xls_ID(dialog.FileName);
        }

        // Reads the first sheet, one ID a row with its 8 bytes in the first 8 columns, into
        // Xls_ID as 2-digit hex, and starts the auto increment at its first row.
        private void Load_Xls_ID(string fileName)
        {
            Excel.Application xlApp = new Excel.Application();
            Excel.Workbook workbook = null;
            try
            {
                workbook = xlApp.Workbooks.Open(fileName);
                Excel.Worksheet sheet = (Excel.Worksheet)workbook.Worksheets[1];
                Excel.Range range = sheet.UsedRange;
                Xls_ID.Rows.Clear();
                for (int row = 1; row <= range.Rows.Count; row++)
                {
                    int index = Xls_ID.Rows.Add();
                    for (int column = 1; column <= 8; column++)
                    {
                        object value = ((Excel.Range)range.Cells[row, column]).Value2;
                        // The cell text is read as hex that must fit in one byte. A numeric 10
                        // becomes "10", and "a" becomes "0A". An empty cell or "1FF" throws, and
                        // the catch block then discards every row.
                        Xls_ID.Rows[index].Cells[column - 1].Value = byte.Parse(System.Convert.ToString(value), System.Globalization.NumberStyles.HexNumber).ToString("X2");
                    }
                }
                // This is reached only after every row has parsed.
                Autoinc_count = 0;
                xlstatus.Text = "load success";
            }
            catch (System.Exception ex)
            {
                Xls_ID.Rows.Clear();
                xlstatus.Text = ex.Message;
            }
            finally
            {
                // The workbook is closed only if Open succeeded. Excel quits whether or not the
                // load worked.
                if (workbook != null) workbook.Close();
                xlApp.Quit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
