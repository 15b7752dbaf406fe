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
            // Any failure here, such as no page selected (SelectedItem null) or a grid with fewer
            // than six cells or no first row, is swallowed, leaving the cells as they were.
            try
            {
                // Pages 1 and 2 unlock only cell 5; every other page unlocks only cells 0 to 4.
                // Grey marks the read-only cells.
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

        protected override void Dispose(bool disposing)
        {
            // components is null when the designer added no components, so only dispose it when
            // present.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
