/*
 * Keeps a one-row grid of eight hex byte cells in step with decimal text boxes, in both
 * directions, and advances an ID held in grid cells by one. It also limits what can be typed into
 * the grid cells and the decimal boxes, and sends the reader-command buttons on to
 * USB_Transponder_Communication with a mode number, but only while the status bar does not read
 * "No COM Port available". Form1_Load must seed HDXProgramId row 0 with "00" cells first, because
 * the key and selection handlers call ToString on cells 0 to 7. The text handlers clear
 * cell_value_changed while they write cells and set it again afterwards, and Control_KeyPress
 * decodes the cells only while that flag is set. PAGE_WRITE and PAGE_COUNT collect the 1-based row
 * numbers of edited pages, country_lsb carries the country's low hex digit from the country box to
 * the national ID box, and active_uid holds the UID picked from the inventory list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace Microreader_Demo_Software
{
    public partial class Form1 : Form
    {
        

        /******************************************************************************
         * 
         * Function     : Auto_Increment_ID(string stData, int bytes, string CRC_Cal)
         * 
         * Description  : To auto increment the HEX value in the textfields.
         * 
         * Input        : stdata,bytes and crc_cal  
         *              : stdata   --> Identification Number (e.g 0000002044190218ff). 
         *              : bytes    --> No.of Bytes (e.g 8 or 10 bytes).
         *              : crc_cal  --> Calculation for CRC (e.g yes or no ).
         * 
         * Output       : None 
         * 
         * ****************************************************************************/
        

        private void AUTO_Increment_ID(string stData, int bytes, string CRC_Cal)   
        {
           
            /* e.g stData = "     0000002044190218FF"
             *              |     |____________|||
             *              |        |        | | |
             *              |        |        | | |
             *              |        |        | |extended ID
             *              |        |        | Lock bits
             *              |        |        Static ID
             *              |        Country Code
             *              Padding bits
             */

            ulong number = ulong.MaxValue;
            string incremented_no = "";
            string compare_strdata = "";


            // Eight-byte mode: the ID is the 16 hex characters from offset 12, and the first 12
            // characters are skipped. A string shorter than 28 characters makes Substring throw,
            // which the catch below reports.
            if (bytes == 8)                         // increment only if the stData is 16 characters 
            {
                try
                {
                    // At the largest value the ID rolls over: all eight cells are written as "00"
                    // and nothing is coloured.
                    if (stData.Substring(12, 16) == "FFFFFFFFFFFFFFFF")               // if the stdata is FFFFFFFFFFFFFFFF then set data from the begining
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            // On tab 1 the bytes go to HDXProgramId cells 0 to 7. On tab 0 they go
                            // to reader_data, starting at cell 2 when CRC_Cal is "NO" and at cell
                            // 0 otherwise.
                            if (tabControl1.SelectedIndex == 1)
                                HDXProgramId.Rows[0].Cells[i].Value = "00";
                            else if (tabControl1.SelectedIndex == 0)
                                reader_data.Rows[0].Cells[CRC_Cal == "NO" ? i + 2 : i].Value = "00";
                        }
                    }
                    else
                    {
                        // Example: "00000020441902FF" parses and adds one to give 0x2044190300.
                        // ToString("X") drops leading zeros, giving the 10 characters
                        // "2044190300", so the padding below makes it "0000002044190300".
                        number = ulong.Parse(stData.Substring(12, 16), System.Globalization.NumberStyles.HexNumber);
                        number = number + 1; ;

                        incremented_no = number.ToString("X");

                        // The length is taken before the loop because the loop makes
                        // incremented_no longer. Testing the live length in the loop bound would
                        // add too few zeros.
                        int length = incremented_no.Length;
                        if (incremented_no.Length < 16)
                        {
                            for (int i = 0; i < (16 - length); i++)
                                incremented_no = "0" + incremented_no;
                        }

                        // length is now used as the character offset into incremented_no, moving
                        // on by two for each byte cell.
                        length = 0;

                        // 16 characters give 8 cells, and cell i gets characters 2i and 2i+1. The
                        // tab-0 branches need CRC_Cal to be exactly "NO" or "YES".
                        for (int i = 0; i < (incremented_no.Length / 2); i++)
                        {
                            if (tabControl1.SelectedIndex == 1)
                                HDXProgramId.Rows[0].Cells[i].Value = incremented_no.Substring(length, 2);
                            else if (tabControl1.SelectedIndex == 0 && CRC_Cal=="NO")
                                reader_data.Rows[0].Cells[i + 2].Value = incremented_no.Substring(length, 2);
                            else if (tabControl1.SelectedIndex == 0 && CRC_Cal == "YES")
                                reader_data.Rows[0].Cells[i].Value = incremented_no.Substring(length, 2);

                            length = length + 2;

                        }

                        // To compare the stdata before and after increment and set colour

                        compare_strdata = stData.Substring(12, 16);


                        // i takes the values 0, 2, …, 14, one for each byte. Only bytes that
                        // changed turn orange. In the example above, bytes 6 ("02" to "03") and 7
                        // ("FF" to "00") are coloured.
                        for (int i = 0; i < 15; i = i + 2)
                        {
                            if (incremented_no.Substring(i, 2) != compare_strdata.Substring(i, 2))
                            {
                                if (tabControl1.SelectedIndex == 1)
                                    HDXProgramId.Rows[0].Cells[i / 2].Style.BackColor = Color.Orange;
                                else if (tabControl1.SelectedIndex == 0 && CRC_Cal == "NO")
                                    reader_data.Rows[0].Cells[i / 2 + 2].Style.BackColor = Color.Orange;
                                else if (tabControl1.SelectedIndex == 0 && CRC_Cal == "YES")
                                    reader_data.Rows[0].Cells[i / 2].Style.BackColor = Color.Orange;

                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // The exception text and the hint are joined with no space between them.
                    MessageBox.Show(e.Message + "please uncheck the auto increment");

                }
            }

            // If  bytes is 10 bytes

            else if (bytes == 10)
            {
                try
                {
                    // Ten-byte mode: the ID is the 20 characters from offset 8, which are two
                    // leading bytes at offsets 8 and 10 followed by the same 16-character part at
                    // offset 12. When all ten bytes are FF, the cells reset to "00" and their
                    // colours are left as they were.
                    if (stData.Substring(4 * 2, 20) == "FFFFFFFFFFFFFFFFFFFF")               // if the stdata is FFFFFFFFFFFFFFFF then set data from the begining
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            reader_data.Rows[0].Cells[i].Value = "00";
                           
                        }
                    }
                    else if ((stData.Substring(6 * 2, 16) == "FFFFFFFFFFFFFFFF") && (stData.Substring(5 * 2, 18) != "FFFFFFFFFFFFFFFFFF"))
                    {
                        // The low eight bytes are all FF but the byte at offset 10 is not, so the
                        // carry goes into that byte (cell 1). It is at most FE, so the result fits
                        // in two hex digits once a single digit gets its leading zero. For example
                        // "3A" becomes "3B", and cells 2 to 9 become "00".
                        number = ulong.Parse(stData.Substring(5 * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        number = number + 1;
                        incremented_no = number.ToString("X");
                        if (incremented_no.Length == 1)
                        {
                            incremented_no = "0" + incremented_no;
                        }
                        reader_data.Rows[0].Cells[1].Value = incremented_no;
                        reader_data.Rows[0].Cells[1].Style.BackColor = Color.Orange;
                        for (int i = 2; i < 10; i++)
                        {
                            reader_data.Rows[0].Cells[i].Value = "00";
                            reader_data.Rows[0].Cells[i].Style.BackColor = Color.Orange;
                        }
                    }
                    else if (stData.Substring(5 * 2, 18) == "FFFFFFFFFFFFFFFFFF")
                    {
                        // The nine bytes from offset 10 are all FF, so the carry goes into the
                        // first byte (cell 0). That byte cannot be FF here, because the all-FF
                        // case was handled above. Cells 1 to 9 reset to "00", and every one of the
                        // ten cells is coloured.
                        number = ulong.Parse(stData.Substring(4 * 2, 2), System.Globalization.NumberStyles.HexNumber);
                        number = number + 1;
                        incremented_no = number.ToString("X");
                        if (incremented_no.Length == 1)
                        {
                            incremented_no = "0" + incremented_no;
                        }
                        reader_data.Rows[0].Cells[0].Value = incremented_no;
                        reader_data.Rows[0].Cells[0].Style.BackColor = Color.Orange;
                        for (int i = 1; i < 10; i++)
                        {
                            reader_data.Rows[0].Cells[i].Value = "00";
                            reader_data.Rows[0].Cells[i].Style.BackColor = Color.Orange;
                        }
                    }

                    else
                    {

                        // No carry leaves the low eight bytes, so they are advanced exactly as in
                        // eight-byte mode. In this mode they always go to reader_data cells 2 to
                        // 9, whatever CRC_Cal says.
                        number = ulong.Parse(stData.Substring(6 * 2, 16), System.Globalization.NumberStyles.HexNumber);
                        number = number + 1; ;

                        incremented_no = number.ToString("X");

                        int length = incremented_no.Length;
                        if (incremented_no.Length < 16)
                        {
                            for (int i = 0; i < (16 - length); i++)
                                incremented_no = "0" + incremented_no;
                        }

                        length = 0;

                        for (int i = 0; i < (incremented_no.Length / 2); i++)
                        {
                            reader_data.Rows[0].Cells[i + 2].Value = incremented_no.Substring(length, 2);

                            length = length + 2;

                        }

                        // To compare the stdata before and after increment and set colour

                        compare_strdata = stData.Substring(6 * 2, 16);


                        for (int i = 0; i < 15; i = i + 2)
                        {
                            if (incremented_no.Substring(i, 2) != compare_strdata.Substring(i, 2))
                            {
                                reader_data.Rows[0].Cells[i / 2 + 2].Style.BackColor = Color.Orange;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // A parse or Substring failure from any branch in this block ends up here.
                    MessageBox.Show(e.Message + "Please uncheck the auto increment");

                }
            }

        }

        // To clear the log message on the status bar after some seconds.

        private void Textboxdata_Timer_Tick(object sender, EventArgs e)
        {
            string showNothing;

            // Each tick empties the four status boxes and turns them back to WhiteSmoke. The timer
            // is not stopped here, so later ticks clear them again.
            if (Textboxdata_Timer.Enabled == true)
            {
                inventory_status.Text = Status_textbox1.Text = palfi_status.Text = Status_textbox.Text = showNothing = "";
                inventory_status.BackColor = palfi_status.BackColor = Status_textbox1.BackColor = Status_textbox.BackColor = Color.WhiteSmoke;
                // battery_info is cleared only while tab 3 is showing.
                if (tabControl1.SelectedIndex == 3)
                {
                    battery_info.Text = "";
                    battery_info.BackColor = Color.White;
                }
            }
        }

       

        // To be able to enter Hex value since we have datagridview contain textbox
        private void reader_data_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // DataGridView can reuse the same editing control, so the handler is removed before it
            // is added, and Control_KeyPress runs once for each key press.
            e.Control.KeyPress -= new KeyPressEventHandler(Control_KeyPress);
            e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
            
        }
  
        /// <summary>
        /// Both grids' editing controls use this handler, so it works out which grid is meant from
        /// tabControl1.SelectedIndex. It colours the edited cell orange, records the edited
        /// reader_data row, upper-cases a to f, and on the HDX row decodes the eight bytes into the
        /// decimal boxes.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            string sValue = "";

            // On tab 0 the cell in reader_data is coloured when that grid has rows. Otherwise the
            // cell in Hdx_readmemory is coloured.
            if (tabControl1.SelectedIndex == 0)
            {
                if (reader_data.Rows.Count != 0)
                {
                    reader_data.CurrentCell.Style.BackColor = Color.Orange;

                    // The 1-based number of the edited row is stored at PAGE_WRITE[PAGE_COUNT]
                    // when it differs from the last entry stored. reader_data_MouseClick adds to
                    // this same list.
                    for (int i = 0; i < PAGE_COUNT; i++)
                    {
                        if (PAGE_WRITE[PAGE_COUNT - 1] != (reader_data.CurrentCell.RowIndex + 1))
                        {
                            PAGE_WRITE[PAGE_COUNT] = reader_data.CurrentCell.RowIndex + 1;
                            PAGE_COUNT++;
                        }
                    }
                }
                else if (Hdx_readmemory.Rows.Count != 0)
                {
                    Hdx_readmemory.CurrentCell.Style.BackColor = Color.Orange;
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                HDXProgramId.CurrentCell.Style.BackColor = Color.Orange;
            }

            // e is replaced by what CheckForHexValue returns, and the case mapping below works on
            // that result.
            e = CheckForHexValue(sender, e);

           
            // Character codes 97 to 102 ('a' to 'f') become 65 to 70 ('A' to 'F'), so cells hold
            // upper-case hex, the same as the ToString("X") output used throughout.
            if (e.KeyChar == 97)
                e.KeyChar = (char)65;
            else if (e.KeyChar == 98)
                e.KeyChar = (char)66;
            else if (e.KeyChar == 99)
                e.KeyChar = (char)67;
            else if (e.KeyChar == 100)
                e.KeyChar = (char)68;
            else if (e.KeyChar == 101)
                e.KeyChar = (char)69;
            else if (e.KeyChar == 102)
                e.KeyChar = (char)70;

           



           


            #region " Application  data tab operation"

            // This reads the cells before the key press has been applied; Form1_Load starts cells
            // 0 to 7 at "00", and an empty cell counts as "00" until the fill below. The decode
            // below runs only when all eight cells together already hold 16 characters.
            for (int i = 0; i < 8; i++)
            {
                sValue = sValue + (HDXProgramId.Rows[0].Cells[i].Value ?? "00");
            }

            if (sValue.Length == 16)
            {
                // text_value_changed stays false while the decode runs and is set to true only
                // after it succeeds. An exception leaves it false.
                text_value_changed = false;

                // countrycode_TextChanged and nationalID_TextChanged clear cell_value_changed
                // while they write cells, and the decode is skipped while it is clear.
                if (cell_value_changed)
                {
                    try
                    {
                        
                        int country;
                    int byte_4_lsb = 0;
                    int convert_5th_byte = 0; ;
                    long nationalId = long.MaxValue;
                    string sNatoinalId = "";
                    string k = "";
                    
                    // Adds row 0 again if the grid has no rows, the same way Form1_Load does, so
                    // the cell reads below have a row to work on.
                    if (HDXProgramId.Rows.Count < 1)
                    {
                        HDXProgramId.Rows.Add();
                        HDXProgramId.Rows[0].Height = 35;
                    }

                    // Null cells become "00" so that the ToString and Substring calls below cannot
                    // fail on them.
                    for (int j = 0; j < 8; j++)
                    {
                        if (HDXProgramId.Rows[0].Cells[j].Value == null)
                            HDXProgramId.Rows[0].Cells[j].Value = "00";
                    }

                    
                    

                    // The type comes from the top bit of byte 0. A high hex digit of 8 or more
                    // selects index 0 (Animal), and a digit below 8 selects index 1 (Industrial).
                    if ((int.Parse((HDXProgramId.Rows[0].Cells[0].Value.ToString().Substring(0, 1)), NumberStyles.HexNumber) >= 8))
                        applicationdata.SelectedIndex = 0;
                    else if ((int.Parse((HDXProgramId.Rows[0].Cells[0].Value.ToString().Substring(0, 1)), NumberStyles.HexNumber) < 8))
                        applicationdata.SelectedIndex = 1;

                    

                    if (applicationdata.SelectedIndex == 0)
                    {
                       
                        // k is 12 bits: byte 2 followed by the high digit of byte 3. The country
                        // is the top 10 bits, so it is k divided by 4.
                        k = HDXProgramId.Rows[0].Cells[2].Value + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(0, 1);

                        // Integer division by 4 already drops the two low bits, so both branches
                        // give the same country. The else branch also keeps those two bits in
                        // byte_4_lsb, as the top of the national ID. Example: cells 2 and 3 hold
                        // "03" and "BB", so k is "03B", byte_4_lsb = 11 % 4 = 3, k becomes "038",
                        // and 56 / 4 gives country 14.
                        if (int.Parse((k.ToString().Substring(2, 1)), NumberStyles.HexNumber) % 4 == 0)
                        {
                            country = int.Parse(k.ToString(), NumberStyles.HexNumber);
                            country = country / 4;
                        }
                        else
                        {
                            byte_4_lsb = int.Parse((k.ToString().Substring(2, 1)), NumberStyles.HexNumber) % 4;
                            convert_5th_byte = (int.Parse((k.ToString().Substring(2, 1)), NumberStyles.HexNumber) - (byte_4_lsb));
                            k = (k.ToString().Substring(0, 2) + (convert_5th_byte.ToString("X")));
                            country = int.Parse(k.ToString(), NumberStyles.HexNumber);
                            country = country / 4;
                        }
                         txt_countrycode.Text = country.ToString();
                        
                        // The national ID is 38 bits: the two leftover bits as one hex digit, then
                        // the low digit of byte 3, then bytes 4 to 7. Example: cells 3 to 7 hold
                        // "BB","00","00","00","01", giving "3B00000001", which is 253403070465 in
                        // decimal.
                        sNatoinalId = byte_4_lsb.ToString("X") + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1);
                        for (int j = 4; j < 8; j++) sNatoinalId += HDXProgramId.Rows[0].Cells[j].Value.ToString();
                        nationalId = long.Parse(sNatoinalId, NumberStyles.HexNumber);
                        txt_nationalID.Text = nationalId.ToString();
                    }
                    else if (applicationdata.SelectedIndex == 1)
                    {
                        // Industrial uses all 16 hex characters of bytes 0 to 7 as one unsigned
                        // 64-bit number, shown in decimal.
                        UInt64 countryCode;
                        string ApplicationID = "";

                        for (int i = 0; i < 8; i++)
                        {
                            ApplicationID = ApplicationID + HDXProgramId.Rows[0].Cells[i].Value.ToString();
                        }
                        countryCode = UInt64.Parse(ApplicationID, NumberStyles.HexNumber);
                        txt_countrycode.Text = countryCode.ToString();
                    }

                        text_value_changed = true;
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show( ex.Message);
                    }

                    #endregion
                }
            }
        }

        // To check cell validation

       private void reader_data_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // A null cell in columns 0 to 9 becomes "00", and a one-character value gets a leading
            // zero, so "A" becomes "0A". This keeps every byte cell at two hex digits.
            if (reader_data.CurrentCell.Value == null)
            {
                if (reader_data.CurrentCell.ColumnIndex <= 9)
                    reader_data.CurrentCell.Value = "00";

            }


            else if (reader_data.CurrentCell.Value.ToString().Length.ToString() == "1")
            {

                reader_data.CurrentCell.Value = '0' + reader_data.CurrentCell.Value.ToString();

            }


        }

        /// <summary>
        /// A click in column 11 (the CRC_Cal checkbox) locks or unlocks columns 8 and 9 row by row.
        /// A click in column 12 queues the clicked row in PAGE_WRITE. Any other exception, such as
        /// CurrentCell being null, is swallowed by the empty outer catch.
        /// </summary>
        private void reader_data_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {


                char[] STORED_CHAR = new char[50];

                //Checking for Auto increment couter Checkbox clicked
                if (reader_data.CurrentCell.ColumnIndex == 11)
                {
                    try
                    {


                        // Nothing is done while the clicked checkbox still holds null.
                        if (((DataGridViewCheckBoxCell)reader_data.CurrentCell).Value == null)
                        {

                        }
                        else
                        {

                            for (int i = 0; i < reader_data.Rows.Count; i++)
                            {
                                //Getting if checkbox is clicked or not 
                                DataGridViewRow row = reader_data.Rows[i];
                                // EditedFormattedValue is read instead of Value so that a click
                                // still being edited counts. Each row's columns 8 and 9 follow
                                // that row's own checkbox.
                                DataGridViewCheckBoxCell cell_chkbx = row.Cells["CRC_Cal"] as DataGridViewCheckBoxCell;
                                //not clicked
                                if (!(bool)cell_chkbx.EditedFormattedValue)
                                {
                                    // Without CRC_Cal ticked, the row's columns 8 and 9 are
                                    // read-only.
                                    row.Cells[9].ReadOnly = true;
                                    row.Cells[8].ReadOnly = true;
                                }
                                else
                                {
                                    //clicked
                                    row.Cells[9].ReadOnly = false;
                                    row.Cells[8].ReadOnly = false;
                                }
                            }

                        }
                    }
                    catch (NullReferenceException)
                    {
                        MessageBox.Show("Null reference exception Please Refresh the grid view");
                    }
                }
                else if (reader_data.CurrentCell.ColumnIndex == 12)
                {
                    try
                    {


                        bool bCheck = false;

                        // A linear search, so each row number goes into PAGE_WRITE only once.
                        for (int i = 0; i < PAGE_COUNT; i++)
                        {
                            if (PAGE_WRITE[i] == (reader_data.CurrentCell.RowIndex + 1))
                            {
                                bCheck = true;
                            }
                        }

                        // PAGE_WRITE holds 1-based row numbers, so clicking row 0 stores 1.
                        if (!bCheck)
                        {
                            PAGE_WRITE[PAGE_COUNT] = reader_data.CurrentCell.RowIndex + 1;
                            PAGE_COUNT++;
                        }
                    }
                    catch (NullReferenceException)
                    {
                        MessageBox.Show("Null reference exception Please Refresh the grid view");
                    }
                }

          
            }
            catch { }

        }

       

        // To clear all the cell in the grid and display that has been read from the Microreader

        private void reader_data_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Only for "MPT 16/17 Transponder", and only on the headers of columns 11 and 12. It
            // expects at least 17 rows, because it indexes rows 0 to 16.
            if (txtTRtype.Text == "MPT 16/17 Transponder" && (e.ColumnIndex == 11 || e.ColumnIndex == 12))
            {
                for (int i = 0; i < 17; i++)
                {
                    // Each row's checkbox toggles between null and true. Clearing any one of them
                    // also makes columns 8 and 9 editable for the whole grid.
                    if (((DataGridViewCheckBoxCell)reader_data.Rows[i].Cells[e.ColumnIndex]).Value == null)
                        ((DataGridViewCheckBoxCell)reader_data.Rows[i].Cells[e.ColumnIndex]).Value = true;
                    else
                    {
                        ((DataGridViewCheckBoxCell)reader_data.Rows[i].Cells[e.ColumnIndex]).Value = null;
                        reader_data.Columns[8].ReadOnly = false;
                        reader_data.Columns[9].ReadOnly = false;
                    }
                }

            }

        }

        



        private void Hdx_readmemory_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
   

           
        }

        /// <summary>
        /// Sends mode 0. The other buttons in this file send 1 (write), 2 (lock), 3 (identify) and
        /// 4 (battery).
        /// </summary>
        private void btnReadPage_Click_1(object sender, EventArgs e)
        {
            // The reader counts as connected unless the status label reads exactly "No COM Port
            // available".
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                USB_Transponder_Communication(0);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

       

        /// <summary>
        /// Empties both grids. PAGE_WRITE and PAGE_COUNT are not changed here.
        /// </summary>
        private void btnrefresh_Click_1(object sender, EventArgs e)
        {
            Hdx_readmemory.Rows.Clear();
            reader_data.Rows.Clear();
            progressBar2.Visible = false;
            vScrollBar1.Visible = true;
        }

      

        /// <summary>
        /// Sends mode 1, the same mode that writeid_hdx_Click sends.
        /// </summary>
        private void btnWritePage_Click_1(object sender, EventArgs e)
        {
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {

                USB_Transponder_Communication(1);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }
        
       
        /// <summary>
        /// Opens tab 4.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tabControl1.SelectTab(4);
        }



        /// <summary>
        /// Changing tab turns off continuous mode and resizes the window. command_inc_Tx and
        /// command_inc_Rx are then set to the item counts of the new tab's own transmit and receive
        /// list boxes.
        /// </summary>
        private void tabControl1_SelectedIndexChanged_1(object sender, EventArgs e)
        {

            chkContinuous.Checked = false;
            ApplyWindowSize();
            if (tabControl1.SelectedIndex == 0)
            {
                progressBar2.Visible = false;
                // On tab 0, listBox3 is the transmit list and listBox4 the receive list. Each tab
                // below uses its own pair.
                command_inc_Tx = listBox3.Items.Count;
                command_inc_Rx = listBox4.Items.Count;

            }
            else if (tabControl1.SelectedIndex == 1)
            {
               
                command_inc_Rx = listBox2.Items.Count;
                command_inc_Tx = listBox1.Items.Count;          
                     

            }

            else if (tabControl1.SelectedIndex == 2)
            {
                progressBar3.Visible = false;               
                command_inc_Tx = listBox9.Items.Count;
                command_inc_Rx = listBox8.Items.Count;

            }
            else if (tabControl1.SelectedIndex == 3)
            {
                command_inc_Tx = listBox6.Items.Count;
                command_inc_Rx = listBox5.Items.Count;
                // Tab 3 always starts at the first entry of page_num.
                page_num.SelectedIndex = 0;


            }

            this.Refresh();

        }

        /// <summary>
        /// Process.Start with a web address opens it with the system's default handler.
        /// </summary>
        private void tIOnlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Link to Online Help
            System.Diagnostics.Process.Start("http://support.vendor.example/help");
        }

       
       

        /// <summary>
        /// The COM port search runs once, with null arguments, because the auto-search box is
        /// checked just before.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            AutoComPortSearch_checkBox.Checked = true;
            if (AutoComPortSearch_checkBox.Checked) SearchFor_Reader_ComPort(null, null);
            chksubcont.Visible = false;
            progressBar2.Visible = false;
            progressBar3.Visible = false;
            btnWritePage.Enabled = false;
            Auto_Inc.Visible = false;
            // Row 0 of HDXProgramId gets eight "00" byte cells. Control_KeyPress and
            // applicationdata_SelectedIndexChanged rely on these being present.
            if (HDXProgramId.Rows.Count < 1)
            {
                HDXProgramId.Rows.Add();
                HDXProgramId.Rows[0].Height = 35;
                for (int i = 0; i < 8; i++) HDXProgramId.Rows[0].Cells[i].Value = "00";
            }
            ((DataGridViewCheckBoxCell)HDXProgramId.Rows[0].Cells[11]).Value = true;
            // Cell 11 is ticked and cell 10 shows "N/A".
            HDXProgramId.Rows[0].Cells[10].Value = "N/A";

        }

        //  When  Retype Transponder is pressed
        //  MPT Transponder communication
        private void Transpotype_Click_1(object sender, EventArgs e)
        {
            // active_uid is emptied first, so mode 3 runs without a UID chosen earlier from
            // listBox7.
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                active_uid = "";
                USB_Transponder_Communication(3);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

        //  When Identify Transponder is pressed
        //  MPT Transponder communication
        private void Transpondertype1_Click(object sender, EventArgs e)
        {
            // Same as Transpotype_Click_1: active_uid is cleared, then mode 3 is sent.
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                active_uid = "";
                USB_Transponder_Communication(3);
            }
            else
                MessageBox.Show("Please Connect the Microreader");
        }


        // To be able to enter Hex value since we have datagridview contain Textboxes

        private void HDXProgramId_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Shares Control_KeyPress with reader_data, and that handler finds this grid by tab 1
            // being selected.
            e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
            
        }

        // To check cell validation

       private void HDXProgramId_CellValidated(object sender, DataGridViewCellEventArgs e)
       {
            // Same padding rule as reader_data_CellValidated: null becomes "00" in columns 0 to 9,
            // and a single character gets a leading '0'.
            if (HDXProgramId.CurrentCell.Value == null)
            {
                if (HDXProgramId.CurrentCell.ColumnIndex <= 9)
                    HDXProgramId.CurrentCell.Value = "00";

            }


            else if (HDXProgramId.CurrentCell.Value.ToString().Length.ToString() == "1")
            {

                HDXProgramId.CurrentCell.Value = '0' + HDXProgramId.CurrentCell.Value.ToString();

            }

      
        }

        private void HDXProgramId_MouseClick(object sender, MouseEventArgs e)
        {

        }

        //  When this button is pressed HDX transponder is written.
        private void writeid_hdx_Click(object sender, EventArgs e)
        {
            // Sends mode 1, the same as btnWritePage_Click_1.
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {

                USB_Transponder_Communication(1);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

        /// <summary>
        /// Writes the country or industrial code typed into txt_countrycode into the HDX byte
        /// cells. Animal codes go into byte 2 and byte 3, sharing byte 3 with the national ID.
        /// Industrial codes fill all eight bytes.
        /// </summary>
        private void countrycode_TextChanged(object sender, EventArgs e)
        {
            if (applicationdata.SelectedIndex == 0)
            {
                // Animal: the country has at most 3 decimal digits, up to 999. Stored as country ×
                // 4, that is at most 0xF9C, which fits in byte 2 plus the high digit of byte 3.
                txt_countrycode.MaxLength = 3;
                cell_value_changed = false;
                long nationalId = long.MaxValue;
                string NatoinalIdHex = "";
                int locMsByte = 0;
                int convert = int.MaxValue;
                string countryHex = "";
               

                // Text that is not a decimal number counts as no national ID.
                if (long.TryParse(txt_nationalID.Text, out nationalId))            //long should be used as it contains 16 character(hex).
                {
                    // locMsByte is the first hex digit of the national ID. For a 10-digit ID this
                    // digit holds the ID's top two bits, which share byte 3's high digit with the
                    // country.
                    NatoinalIdHex = (nationalId.ToString("X"));
                    locMsByte = int.Parse((NatoinalIdHex.Substring(0, 1)), NumberStyles.HexNumber);

                }
                else
                {
                    NatoinalIdHex = "0";

                }

                // Text that is not a decimal number counts as no country code.
                if (int.TryParse(txt_countrycode.Text, out convert))
                {

                    applicationdata.Text = "Animal";
                    convert = convert * 4;
                    countryHex = convert.ToString("X");

                    // With one hex digit, byte 2 and the high nibble of byte 3 are reset first; the
                    // low nibble of byte 3 keeps its national ID digit.
                    if (countryHex.Length == 1)
                    {
                        HDXProgramId.Rows[0].Cells[2].Value = "00";
                        HDXProgramId.Rows[0].Cells[3].Value = "0" + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1);

                    }
                    // country_lsb is the low hex digit of country × 4, so always 0, 4, 8 or C.
                    // nationalID_TextChanged adds it back into byte 3.
                    country_lsb = int.Parse((countryHex.Substring(countryHex.Length - 1, 1)), NumberStyles.HexNumber);
                    if (countryHex.Length >= 2)
                    {
                        if (countryHex.Length == 2)
                        {
                            HDXProgramId.Rows[0].Cells[2].Value = "0" + countryHex.Substring(0, 1); ;

                            // For a 10-digit ID, byte 3's high digit is the ID's top digit (0 to
                            // 3) plus the country digit, which is a multiple of 4, so the sum
                            // stays one hex digit. Example: country 14 gives "38", so cell 2 is
                            // "03". With ID "3B00000001", 3 + 8 gives B, and cell 3 becomes "BB".
                            if (((NatoinalIdHex.Length > 9) && (locMsByte > 0)) || (NatoinalIdHex.Length == 11))                             //after converting to Hex value has more than 9 character.(32 bit is used to store)
                            {
                                locMsByte = locMsByte + int.Parse((countryHex.Substring(1, 1)), NumberStyles.HexNumber);
                                HDXProgramId.Rows[0].Cells[3].Value = (locMsByte.ToString("X") + (NatoinalIdHex.Substring(1, 1)));
                            }

                            else
                                HDXProgramId.Rows[0].Cells[3].Value = (countryHex.Substring(1, 1) + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1));
                        }
                        else 
                        {
                            HDXProgramId.Rows[0].Cells[2].Value = countryHex.Substring(0, 2);

                            if (((NatoinalIdHex.Length > 9) && (locMsByte > 0)) || (NatoinalIdHex.Length == 11))                             //after converting to Hex value has more than 9 character.(32 bit is used to store)
                            {
                                locMsByte = locMsByte + int.Parse((countryHex.Substring(2, 1)), NumberStyles.HexNumber);
                                HDXProgramId.Rows[0].Cells[3].Value = (locMsByte.ToString("X") + (NatoinalIdHex.Substring(1, 1)));
                    
                            
                            }
                            else
                                HDXProgramId.Rows[0].Cells[3].Value =(countryHex.Substring(2, 1) + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1));

                        }
                    }
                    else 
                    {
                        if (((NatoinalIdHex.Length > 9) && (locMsByte > 0)) || (NatoinalIdHex.Length == 11))                             //after converting to Hex value has more than 9 character.(32 bit is used to store)
                        {
                            locMsByte = locMsByte + int.Parse((countryHex.Substring(0, 1)), NumberStyles.HexNumber);
                            HDXProgramId.Rows[0].Cells[3].Value = (locMsByte.ToString("X") + (NatoinalIdHex.Substring(1, 1)));


                        }

                        else
                            HDXProgramId.Rows[0].Cells[3].Value =
                                ((countryHex.Substring(0, 1)) + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1));
                    }
                    
                }
                else
                {
                    // A country that is empty or does not parse clears byte 2. Byte 3's high digit
                    // then keeps only the ID's top bits when the ID has 10 hex digits and its top
                    // digit is at most 3, and is 0 otherwise.
                    HDXProgramId.Rows[0].Cells[2].Value = "00";
                    if (((NatoinalIdHex.Length > 9) && (locMsByte <= 3)))
                    {
                        HDXProgramId.Rows[0].Cells[3].Value = (NatoinalIdHex.Substring(0, 1) + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1));
                    }
                    else
                        HDXProgramId.Rows[0].Cells[3].Value = ('0' + HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(1, 1));
                }

                // Lets Control_KeyPress decode again now that the cells are written.
                cell_value_changed = true;
                
            }

            else if (applicationdata.SelectedIndex == 1)     //for Industrial
            {

                
                // Industrial: the decimal text is written as a 64-bit value across bytes 0 to 7.
                txt_countrycode.MaxLength = 20;
                int index = 0;
                int indextocopy = 7;
                UInt64 convert;
                string customer = "";
                try
                {
                    if (txt_countrycode.Text != "")
                    {
                        convert = UInt64.Parse(txt_countrycode.Text);

                        // Values above long.MaxValue lose their last digit and the box is
                        // rewritten. This keeps byte 0's top bit clear, which Control_KeyPress
                        // reads as Industrial. The rewrite raises TextChanged again.
                        if (convert > 9223372036854775807)
                        {
                            convert = UInt64.Parse(convert.ToString().Substring(0, convert.ToString().Length - 1));
                            txt_countrycode.Text = convert.ToString();

                        }
                        // The hex form is padded to 16 characters. Empty text gives all zeros.
                        customer = convert.ToString("X");
                        index = customer.Length;
                        for (; index < 16; index++)
                            customer = "0" + customer;
                    }
                    else
                        customer = "0000000000000000";

                    index = 0;
                    // index takes the values 0, 2, …, 14, and the pairs are taken from the end of
                    // the string: cell 7 gets characters 14 and 15, and cell 0 gets characters 0
                    // and 1. Example: 255 gives "00000000000000FF", so cell 7 is "FF" and the rest
                    // are "00".
                    for (; index < 15; index = index + 2)
                    {
                        HDXProgramId.Rows[0].Cells[indextocopy].Value = customer.Substring(14 - index, 2);
                        indextocopy--;
                    }
                }
                catch (Exception ex)
                {
                    // A value that overflows UInt64 or is not a decimal number loses its last
                    // character; that change raises this handler again, until the text parses.
                    if (ex is OverflowException || ex is FormatException)
                    {
                        txt_countrycode.Text = txt_countrycode.Text.Substring(0, txt_countrycode.Text.Length - 1);

                    }
                }
            }

        }
        /// <summary>
        /// Switches the layout and the top bit of byte 0 between Animal and Industrial. intAppid is
        /// byte 0's high hex digit.
        /// </summary>
        private void applicationdata_SelectedIndexChanged(object sender, EventArgs e)
        {
            int intAppid = 0; int index = 0;
            intAppid = int.Parse(HDXProgramId.Rows[0].Cells[0].Value.ToString().Substring(0, 1), NumberStyles.HexNumber);



            if (applicationdata.SelectedIndex == 0)    //Animal
            {
                tableLayoutPanel1.ColumnStyles[0].Width = 100F;
                tableLayoutPanel1.ColumnStyles[1].Width = 100F;
                tableLayoutPanel1.ColumnStyles[2].Width = 99F;
                tableLayoutPanel1.ColumnStyles[3].Width = 49F;
                tableLayoutPanel1.ColumnStyles[4].Width = 73F;
                tableLayoutPanel1.ColumnStyles[5].Width = 123F;
                tableLayoutPanel1.ColumnStyles[6].Width = 97F;
             
                lbl_countrycode.Text = "Country --> Code";
                lbl_nationalid.Visible = true;
                lbl_nationalid.Text = "National Id -->";
                txt_nationalID.Visible = true;
                lbl_iso_dec.Text = "<- ISO 11785      Standard";
                // Animal needs the top bit set. Example: byte 0 "3A" becomes "BA", and its low
                // digit is kept.
                if (intAppid < 8)
                {
                    intAppid = intAppid + 8;
                    HDXProgramId.Rows[0].Cells[0].Value = intAppid.ToString("X") + HDXProgramId.Rows[0].Cells[0].Value.ToString().Substring(1, 1);
                }


            }
            else if (applicationdata.SelectedIndex == 1)//Industrial
            {
                UInt64 convert;
                string customer = ""; int indextocopy = 0;

                lbl_countrycode.Text = "Industrial --> Code";
                lbl_nationalid.Visible = false;
                txt_nationalID.Visible = false;
                // The current column widths are saved in col before columns 4 and 5 are folded
                // into column 3.
                col[0] =int.Parse(tableLayoutPanel1.ColumnStyles[0].Width.ToString());
                col[1] = int.Parse(tableLayoutPanel1.ColumnStyles[1].Width.ToString());
                col[2] = int.Parse(tableLayoutPanel1.ColumnStyles[2].Width.ToString());
                col[3] = int.Parse(tableLayoutPanel1.ColumnStyles[3].Width.ToString());
                col[6] = int.Parse(tableLayoutPanel1.ColumnStyles[6].Width.ToString());
                // With Absolute sizing, a Width of 0 collapses columns 4 and 5 to nothing.
                tableLayoutPanel1.ColumnStyles[4].SizeType = SizeType.Absolute;
                col[4] = int.Parse(tableLayoutPanel1.ColumnStyles[4].Width.ToString());
                tableLayoutPanel1.ColumnStyles[5].SizeType = SizeType.Absolute;
                col[5] = int.Parse(tableLayoutPanel1.ColumnStyles[5].Width.ToString());
                tableLayoutPanel1.ColumnStyles[3].Width = col[3] + col[4] + col[5];
                tableLayoutPanel1.ColumnStyles[4].Width = 0F;
                tableLayoutPanel1.ColumnStyles[5].Width = 0F;
                txt_countrycode.Width = 400;
                lbl_iso_dec.Text = "<- dec to hex      Conversion";

                // Industrial needs the top bit clear. Example: "BA" becomes "3A".
                if (intAppid >= 8)
                {
                    intAppid = intAppid - 8;
                    HDXProgramId.Rows[0].Cells[0].Value = intAppid.ToString("X") + HDXProgramId.Rows[0].Cells[0].Value.ToString().Substring(1, 1);
                }

                // All 16 hex characters are read back and shown in decimal. Setting
                // txt_countrycode.Text raises its TextChanged event.
                for (; indextocopy < 8; indextocopy++)
                {
                    customer = customer + HDXProgramId.Rows[0].Cells[indextocopy].Value.ToString();
                }

                   convert = UInt64.Parse(customer, NumberStyles.HexNumber);
                    txt_countrycode.Text = convert.ToString();

            }
        }

        /// <summary>
        /// Splits the decimal national ID across bytes 4 to 7 and the low part of byte 3, keeping
        /// the country bits that share byte 3.
        /// </summary>
        private void nationalID_TextChanged(object sender, EventArgs e)
        {
            cell_value_changed = false;
            long nationalId = long.MaxValue;
            string NatoinalIdHex = "";
            int Index = 7;

            int locMsByte = 0, convert_5th_byte, byte_4_lsb, i;

            // Text that is not a decimal number is handled as an empty box.
            if (long.TryParse(txt_nationalID.Text, out nationalId))            //long should be used as it contains 16 character(hex).
            {
                NatoinalIdHex = (nationalId.ToString("X"));
              
                // locMsByte is byte 3's current high digit: the country bits plus the old top bits
                // of the ID.
                locMsByte = int.Parse((HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(0, 1)), NumberStyles.HexNumber);
                byte_4_lsb = int.Parse((NatoinalIdHex.Substring(0, 1)), NumberStyles.HexNumber);


                // The national ID field holds 38 bits. A hex form of 10 digits with a first digit
                // above 3, or 11 or more digits, is too large, so the last typed digit is removed;
                // that change raises this handler again.
                if (((NatoinalIdHex.Length > 9) && (byte_4_lsb > 3)) || (NatoinalIdHex.Length >= 11))                             //after converting to Hex value has more than 9 character.(32 bit is used to store)
                {
                    txt_nationalID.MaxLength = txt_nationalID.Text.Length - 1;
                    txt_nationalID.Text = txt_nationalID.Text.Substring(0, txt_nationalID.Text.Length - 1);

                }
                else
                {
                    // Puts back the 15-character limit that the trimming branch lowers.
                    txt_nationalID.MaxLength = 15;
                    // An empty country box becomes "0", which raises its own TextChanged handler.
                    if (txt_countrycode.Text == "")
                        txt_countrycode.Text = "0";

                    // Bytes 4 to 7 are cleared first, so a shorter ID leaves no old bytes behind.
                    for (i = 0; i < 4; i++)
                    {
                        HDXProgramId.Rows[0].Cells[7 - i].Value = "00";
                    }

                    // Byte 3's low digit is cleared, and the two low bits of its high digit are
                    // dropped, so only the country remains. Example: "BB" gives 11 − 3 = 8, so
                    // "80".
                    if (locMsByte % 4 == 0)
                        HDXProgramId.Rows[0].Cells[3].Value = HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(0, 1) + "0";
                    else
                    {
                        convert_5th_byte = locMsByte % 4;
                        locMsByte = locMsByte - convert_5th_byte;
                        HDXProgramId.Rows[0].Cells[3].Value = (locMsByte.ToString("X")) + "0";

                    }

                    // An odd-length hex form gets a leading zero, so a 9-digit ID becomes 10
                    // digits starting with "0".
                    if (NatoinalIdHex.Length % 2 != 0)
                    {
                        NatoinalIdHex = "0" + NatoinalIdHex;
                    }



                    // Pairs are written from the end into cell 7 and downward. Example:
                    // "3B00000001" puts "01" in cell 7, "00" in cells 6 to 4, and "3B" in cell 3,
                    // which is then corrected below.
                    int tempLength = NatoinalIdHex.Length;

                    for (int j = 0; j < NatoinalIdHex.Length; j += 2)
                    {

                        HDXProgramId.Rows[0].Cells[Index].Value = (NatoinalIdHex.Substring(tempLength - 2, 2));

                        Index--;
                        tempLength -= 2;

                    }




                    // Only 10-character forms reach this point as long ones, either a true
                    // 10-digit ID or a 9-digit one padded with "0". Byte 3's high digit is rebuilt
                    // from country_lsb plus the ID's top digit. Example: 8 + 3 gives B, so cell 3
                    // becomes "BB".
                    if (((NatoinalIdHex.Length > 9) && (byte_4_lsb <= 3)) || (NatoinalIdHex.Length == 10))                             //after converting to Hex value has more than 9 character.(32 bit is used to store)
                    {
                        // For a padded 9-digit ID the top digit is zero, so the high digit is
                        // country_lsb alone.
                        if (NatoinalIdHex.Substring(0, 1) == "0")
                        {
                            HDXProgramId.Rows[0].Cells[3].Value = (country_lsb.ToString("X") + NatoinalIdHex.Substring(1, 1));
                        }
                        else
                        {
                            byte_4_lsb = byte_4_lsb + country_lsb;
                            HDXProgramId.Rows[0].Cells[3].Value = (byte_4_lsb.ToString("X") + NatoinalIdHex.Substring(1, 1));
                        }
                    }
                    else if (NatoinalIdHex.Length == 8)
                    {
                        // An ID of 7 or 8 hex digits fills only bytes 4 to 7. Byte 3 becomes the
                        // country digit followed by "0". Shorter IDs keep byte 3 as it was set
                        // above.
                        HDXProgramId.Rows[0].Cells[3].Value = (country_lsb.ToString("X") + "0");
                    }


                }

            }

            else                //if no value in nationalID Textbox
            {

                for (i = 0; i < 4; i++)
                {
                    HDXProgramId.Rows[0].Cells[7 - i].Value = "00";
                }
                // With an empty ID, byte 3 keeps only the country bits of its high nibble; the low
                // 2 bits, the ID's top bits, are cleared too.
                locMsByte = int.Parse(HDXProgramId.Rows[0].Cells[3].Value.ToString().Substring(0, 1), NumberStyles.HexNumber);
                HDXProgramId.Rows[0].Cells[3].Value = (locMsByte - locMsByte % 4).ToString("X") + "0";

            }
            // Lets Control_KeyPress decode again now that the cells are written.
            cell_value_changed = true;
        }



       




       

        /// <summary>
        /// Only digits and backspace reach txt_nationalID.
        /// </summary>
        private void nationalID_KeyPress(object sender, KeyPressEventArgs e)
        {
            e = CheckForHexValue1(sender, e);

        }

        /// <summary>
        /// Despite its name, this accepts only Char.IsDigit characters and backspace (code 8).
        /// Setting Handled on any other key stops it from being inserted.
        /// </summary>
        private KeyPressEventArgs CheckForHexValue1(object sender, KeyPressEventArgs e)
        {
            // Raises the form's own KeyPress with the same arguments before filtering.
            base.OnKeyPress(e);


            NumberFormatInfo numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeparator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;

            string keyInput = e.KeyChar.ToString();

            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK
            }


            else if (e.KeyChar == (char)8)
            {
                //back space
            }
            else
            {


                // Consume this invalid key

                e.Handled = true;
            }
            return e;
        }

        /// <summary>
        /// The country box takes decimal digits only, in both Animal and Industrial mode.
        /// </summary>
        private void countrycode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e = CheckForHexValue1(sender, e);
        }

        private void pictureBox19_Click(object sender, EventArgs e)
        {
            // Clearing the box raises TextChanged, which zeroes bytes 4 to 7 and the ID bits in
            // byte 3.
            txt_nationalID.Clear();
        }


        private void read_freq_Click(object sender, EventArgs e)
        {
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                // Asks for the frequency read with argument 2.
                Read_Frequency(2);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

        //  When Inventory is pressed the UIDs of the HDX+ transponders in the field are listed.
        private void btnInventory_Click(object sender, EventArgs e)
        {
            // Sends an inventory command and lists the UID of each transponder that answers.
            string Data_RX_str, strBCC, status;
            char[] string_convc3;

            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                progressBar3.Value = progressBar3.Minimum;
                progressBar3.Visible = true;
                listBox7.Items.Clear();
                Data_RX_str = "03800301";
                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                // The check byte from BCC_Calc1 is worked out over the body characters and padded
                // to two hex digits.
                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                strBCC = strBCC.PadLeft(2, '0');
                Data_RX_str += strBCC;
                // "01" is added after the BCC, so the leading 01 is outside the checked part.
                Data_RX_str = "01" + Data_RX_str;
                writeTXboxes(Data_RX_str);
                // Half the character count is passed as the frame length in bytes.
                Data_RX_str = Invenory_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                // Each 10-byte record is 20 hex chars: 01, count, status, the 6-byte UID and BCC.
                // The end record's status is 00 or FF.
                for (int count = 0; count < 20 && Data_RX_str.Substring(count * 20, 2) == "01"; count++)
                {
                    // The status is the third byte of the record. A status of 00 or FF ends the
                    // list.
                    status = Data_RX_str.Substring(count * 20 + 4, 2);
                    if (status == "00" || status == "FF") break;
                    // Characters 6 to 17 of a record are the 12-hex-character UID, that is 6
                    // bytes.
                    listBox7.Items.Add(Data_RX_str.Substring(count * 20 + 6, 12));
                }
                progressBar3.Visible = false;
                // Turning Enabled off and back on restarts the interval, so the count stays on
                // screen for a full interval before Textboxdata_Timer_Tick clears it.
                Textboxdata_Timer.Enabled = false;
                inventory_status.Text = listBox7.Items.Count + " Transponder(s) found";
                inventory_status.BackColor = listBox7.Items.Count > 0 ? Color.GreenYellow : Color.Red;
                Textboxdata_Timer.Enabled = true;
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

        // The chosen UID addresses the next commands on tabs 0 and 1.
        private void listBox7_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and active_uid then keeps its earlier
            // value.
            if (listBox7.SelectedIndex >= 0) active_uid = listBox7.SelectedItem.ToString();
        }

        private void btnLockPage_Click(object sender, EventArgs e)
        {
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                // Sends mode 2.
                USB_Transponder_Communication(2);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }

        private void btnBattery_Click(object sender, EventArgs e)
        {
            if ((toolStripStatusLabel1.Text.ToString()) != "No COM Port available")
            {
                // Sends mode 4.
                USB_Transponder_Communication(4);
            }
            else
                MessageBox.Show("Please connect the Microreader");
        }
    }
}
