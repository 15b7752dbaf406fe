/*
 * Drives a reader on a serial port from a Windows Forms window. Each operation builds a hex-text
 * frame, appends a two-digit check value from BCC_Calc1 over everything after the leading "01",
 * shows the frame with writeTXboxes and exchanges it through Send_Receive_Bin_COM. The reply text
 * is then cut up by character position into grid cells and status boxes.
 * USB_Transponder_Communication first detects the transponder on tabs 0 and 1 and stores its type
 * name in Trp_Type; the command number then picks a read, write, page lock or battery check, and
 * the selected tab picks the grid. It calls the HDX block read and write and the frequency read
 * and write. Form fields (active_uid, Trp_Type, Config_BYTE1/2, Locked_HDX, PAGE_COUNT,
 * PAGE_WRITE, Autoinc_count) and the grids' check boxes and cell colours carry state from one call
 * to the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Text;
using System.Net.Sockets;
using Microsoft.Office.Interop.Excel;

namespace Microreader_Demo_Software
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs one reader command for the current tab: 0 reads, 1 writes, 2 locks a PaLFI page, 3
        /// does nothing, 4 reads the PaLFI battery state. Every failure, including a reply too
        /// short for the Substring calls below, ends in the catch at the bottom, which clears the
        /// type and shows the error.
        /// </summary>
        private void USB_Transponder_Communication(int CmdType)
        {
            // i, j and k are shared loop counters and cell indices across all branches. Several
            // branches rely on the value a loop leaves behind, for example i or k equal to 8 or 10
            // after a loop, so adding a loop between them changes which cell is written.
            int i = 0, j, k;
            string Data_RX_str = "", HexValue;
            string strBCC;
            StringBuilder str_data = new StringBuilder();
            Byte[] temp_str = new Byte[30];
            Byte[] TEMP_BYTE = new Byte[16];
            Byte[] TEMP_BYTE1 = new Byte[16];
            byte[] Congif_Byte = new byte[2];
            // string_convc3 is replaced by ToCharArray before every BCC_Calc1 call, so its initial
            // 50-character size puts no limit on frame length.
            char[] string_convc3 = new char[50];
            // The command number is kept in Continuous_DST80_Cmd. TimContDST80 is switched on when
            // either continuous box is checked; when neither is checked its Enabled state is left
            // as it was, not switched off.
            Continuous_DST80_Cmd = CmdType;
            if (chkContinuous.Checked)
                TimContDST80.Enabled = true;
            else if (inv_continuous.Checked)
                TimContDST80.Enabled = true;
            // The MPT read, the HDX read and the MPT write have inner try blocks whose catches
            // report in the status boxes and do not rethrow, so failures inside them never reach
            // the outer handler at the bottom.
            try
            {
                // Detection runs only on tabs 0 and 1. On tab 3 or any other tab, Trp_Type keeps
                // whatever the previous call left. Cases 0 and 1 and the outer catch set it to "",
                // so those tabs normally see an empty type.
                if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
                {
                    // With no UID selected, the fixed detect frame is sent unaddressed. Its byte
                    // count 9 is the frame's 18 hex characters halved.
                    if (active_uid == "")
                    {
                        writeTXboxes("010688800000320D31");
                        Data_RX_str = "010688800000320D31";
                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 9,450);
                        // Reply chars 0–1 equal to "00" are taken as no reader on the port, and
                        // chars 2–3 equal to "01" as an MRD1. Both cases only show a message, and
                        // the reply still goes on to CHECK_Transponder_Type below.
                        if (Data_RX_str.Substring(0, 2) == "00")
                        {
                            MessageBox.Show(" Please connect the Microreader");
                        }
                        else  if (Data_RX_str.Substring(2, 2) == "01")
                        {
                            MessageBox.Show(" Please Select the MRD2. This looks like an old MRD1");
                        }
                        // CHECK_Transponder_Type turns the reply into a type name. The branches of
                        // cases 0 and 1 compare Trp_Type against these exact names, so a change in
                        // spelling there changes which branch runs.
                        Trp_Type = CHECK_Transponder_Type(Data_RX_str);
                    }
                    else
                    {
                        // Addressed detect frame: the length byte 0A, then 80 03 02, the six UID
                        // bytes and 03. That is 3 + 6 + 1 = 10 = 0x0A bytes, so active_uid must
                        // hold exactly 12 hex characters for the length byte to match the payload.
                        Data_RX_str = "0A800302";
                        Data_RX_str += active_uid;
                        Data_RX_str += "03";
                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                        // The check value is computed over the length byte and payload only, and
                        // "01" is put in front afterwards, so it is not covered. PadLeft keeps a
                        // one-digit result two characters wide. Every frame built below follows
                        // this same order.
                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                        strBCC = strBCC.PadLeft(2, '0');
                        Data_RX_str += strBCC;
                        Data_RX_str = "01" + Data_RX_str;
                        writeTXboxes(Data_RX_str);
                        // Length / 2 turns hex characters into the byte count passed to
                        // Send_Receive_Bin_COM. The fixed counts used elsewhere (6, 7, 9) equal
                        // the same halving of their fixed frames; for example a 14-character frame
                        // gives 7.
                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                        // Chars 2–3 equal to "02" mean the addressed UID gave no answer. The same
                        // command then runs again without a UID, and this call ends there.
                        if (Data_RX_str.Substring(2, 2) == "02")
                        {
                            // The retry clears active_uid first, so the nested call takes the
                            // unaddressed branch, which never recurses, and the nesting stops at
                            // one level. When the status strip reads "No COM Port available", only
                            // a message is shown and the switch below runs with Trp_Type
                            // unchanged.
                            if (toolStripStatusLabel1.Text.ToString() != "No COM Port available")
                            {
                                active_uid = "";
                                USB_Transponder_Communication(CmdType);
                                return;
                            }
                            else
                                MessageBox.Show("Please connect the Microreader");
                        }
                        else
                        {
                            // The reply is rearranged before classification. Chars 0–7 are kept,
                            // the two bytes at chars 8–9 and 10–11 change places, chars 12–17
                            // follow, and anything after char 17 is dropped. Example: if chars
                            // 8–11 are "1234", the result holds "3412" there.
                            Data_RX_str = Data_RX_str.Substring(0, 8) + Data_RX_str.Substring(10, 2) + Data_RX_str.Substring(8, 2) + Data_RX_str.Substring(12, 6);
                            Trp_Type = CHECK_Transponder_Type(Data_RX_str);
                        }
                    }
                }


                // Cases 0 and 1 end by clearing Trp_Type and the selection of all four grids.
                // Cases 2 and 4 touch only the PaLFI controls and leave Trp_Type as it is.
                switch (CmdType)
                {
                    case 0://Read button
                        // A read enables the write button and shows reader_data. WriteAll is
                        // hidden here and shown again only by the MPT branch, so the write-all
                        // option is offered only after an MPT read.
                        btnWritePage.Enabled = true;
                        WriteAll.Visible = false;
                        reader_data.Visible = true;
                        reader_data.Rows.Clear();
                        // MPT 16/17 row layout: cells 0–7 hold the data bytes, cells 8–9 the two
                        // bytes from reply chars 8–11, cell 10 the page number, box 11 is ticked
                        // for every row after the read, and box 12 is the lock box.
                        if (Trp_Type == "MPT 16/17 Transponder" && tabControl1.SelectedIndex == 0)
                        {
                            try
                            {
                                // The HDX block grid and Auto_Inc are hidden, while WriteAll and
                                // the progress bar are shown for the multi-page read.
                                Hdx_readmemory.Visible = false;
                                Auto_Inc.Visible = false;
                                WriteAll.Visible = true;
                                progressBar2.Visible = true;
                                // Pages 1 to 17 are read one frame each, and row i - 1 holds page
                                // i. The frame is 80 02 01 plus the page byte, 4 bytes, hence
                                // length 04, and 7 bytes in total with "01" and the check value.
                                for (i = 1; i < 18; i++)
                                {
                                    // Each page adds its own row before it is filled, so rows
                                    // appear in page order and the grid holds 17 rows when no
                                    // exception occurs.
                                    reader_data.Rows.Add();
                                    progressBar2.PerformStep();
                                    j = 0;
                                    Data_RX_str = "04800201";
                                    // DecToHex's result for the page is padded to two characters
                                    // so that the page always takes exactly one byte of the frame.
                                    HexValue = DecToHex(i);
                                    HexValue = HexValue.PadLeft(2, '0');
                                    Data_RX_str += HexValue;
                                    string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                    strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                    strBCC = strBCC.PadLeft(2, '0');
                                    Data_RX_str += strBCC;
                                    Data_RX_str = "01" + Data_RX_str;
                                    writeTXboxes(Data_RX_str);
                                    Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 50);
                                    // A "02" in chars 2–3 clears the grid and writes "Multiple
                                    // Transponders" into both type boxes. The loop is not stopped
                                    // at this point.
                                    if (Data_RX_str.Substring(2, 2) == "02")
                                    {
                                        reader_data.Rows.Clear();
                                        txtTRtype.Text = txtTRtype1.Text = "Multiple Transponders";
                                    }
                                    // Reply chars 6–7 equal to "01" mark the page locked, and box
                                    // 12 of that row is ticked.
                                    if (Data_RX_str.Substring(6, 2) == "01")
                                    {
                                        ((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[12])).Value = true;
                                    }
                                    // k runs 12, 14, …, 26, putting eight bytes into cells 0–7.
                                    // The next loop takes chars 8–11 into cells 8 and 9, and j
                                    // ends at 10, where the page number goes.
                                    for (k = 12; k < 27; k += 2)
                                    {
                                        reader_data.Rows[i - 1].Cells[j].Value = Data_RX_str.Substring(k, 2);
                                        j++;
                                    }
                                    for (k = 8; k < 11; k += 2)
                                    {
                                        reader_data.Rows[i - 1].Cells[j].Value = Data_RX_str.Substring(k, 2);
                                        j++;
                                    }
                                    reader_data.Rows[i - 1].Cells[j].Value = i;
                                }
                                // The bar is put back to its minimum once it is full, so the next
                                // multi-page read starts from the beginning.
                                if (progressBar2.Value == progressBar2.Maximum)
                                {
                                    progressBar2.Value = progressBar2.Minimum;
                                }
                                progressBar2.Visible = false;
                                // The scroll bar is hidden for the 17-row view; the single-row
                                // branches below show it again.
                                vScrollBar1.Visible = false;
                                Status_textbox.Text = "Read successful";
                                Status_textbox.BackColor = Color.GreenYellow;
                                Textboxdata_Timer.Enabled = true;
                            }
                            catch
                            {
                                // Any failure during the 17 reads only resets and hides the
                                // progress bar. No status text is set, and the rows filled before
                                // the failure stay in the grid.
                                progressBar2.Value = progressBar2.Minimum;
                                progressBar2.Visible = false;
                            }
                        }
                        else if ((Trp_Type == "Read/Write Transponder" || Trp_Type == "Read Only Transponder" || Trp_Type == "TI-Read/Write Transponder") && tabControl1.SelectedIndex == 0)
                        {
                            // The read-only and read/write types send one fixed 6-byte frame and
                            // fill only row 0, which is added fresh after clearing the grid.
                            j = 0;
                            Hdx_readmemory.Visible = false;
                            reader_data.Rows.Clear();
                            progressBar2.Visible = false;
                            reader_data.Rows.Add();
                            if (Trp_Type == "Read Only Transponder")
                            {
                                writeTXboxes("010380000083");
                                Data_RX_str = "010380000083";
                                // A read-only transponder gets its lock box ticked and Auto_Inc
                                // hidden; case 1 refuses to write this type.
                                Auto_Inc.Visible = false;
                               ((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[12])).Value = true;
                            }
                            else if (Trp_Type == "Read/Write Transponder" || Trp_Type == "TI-Read/Write Transponder")
                            {
                                writeTXboxes("010380010082");
                                Data_RX_str = "010380010082";
                            }
                            // Both fixed frames are 12 hex characters, so 6 is their byte count.
                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 6, 450);
                            // Read-only and read/write replies use the MPT layout: data bytes from
                            // char 12 into cells 0–7, then chars 8–11 into cells 8–9. The TI type
                            // instead puts ten bytes from char 8 straight into cells 0–9.
                            if (Trp_Type == "Read Only Transponder" || Trp_Type == "Read/Write Transponder")
                            {
                                for (k = 12; k < 27; k += 2)
                                {
                                    reader_data.Rows[0].Cells[j].Value = Data_RX_str.Substring(k, 2);
                                    j++;
                                }
                                for (k = 8; k < 11; k += 2)
                                {
                                    reader_data.Rows[0].Cells[j].Value = Data_RX_str.Substring(k, 2);
                                    j++;
                                }
                            }
                            else if (Trp_Type == "TI-Read/Write Transponder")
                            {
                                j = 8;
                                for (i = 0; i < 10; i++)
                                {
                                    reader_data.Rows[0].Cells[i].Value = Data_RX_str.Substring(j, 2);
                                    j += 2;
                                }
                                reader_data.Rows[0].Cells[10].Value = "N/A";
                                // Headers run in reverse: column 9 - i is titled "Byte" + i, so
                                // column 0 becomes "Byte9" and column 9 "Byte0". The headers keep
                                // these titles for later views of the grid.
                                for (i = 0; i < 10; i++)
                                {
                                    reader_data.Columns[9 - i].HeaderText = "Byte" + i.ToString();
                                }
                            }
                            // Cell 10, the page column in the MPT layout, shows "N/A" for these
                            // single-page types.
                            reader_data.Rows[0].Cells[10].Value = "N/A";
                            vScrollBar1.Visible = true;
                            Status_textbox.Text = "Read successful";
                            Status_textbox.BackColor = Color.GreenYellow;
                            Textboxdata_Timer.Enabled = true;
                        }
                        else if (Trp_Type == "TMS37124 OTP Transponder")
                        {
                            if (tabControl1.SelectedIndex == 0)
                            {
                                Hdx_readmemory.Visible = false;
                                reader_data.Rows.Add();
                                j = 10;
                                for (k = 0; k < 10; k++)
                                {
                                    reader_data.Rows[0].Cells[k].Value = Data_RX_str.Substring(j, 2);
                                    j += 2;
                                }
                                // After the loop k is 10, so cell 10 receives "N/A".
                                reader_data.Rows[0].Cells[k].Value = "N/A";
                                vScrollBar1.Visible = true;
                                Status_textbox.Text = "Read successful";
                                Status_textbox.BackColor = Color.GreenYellow;
                                Textboxdata_Timer.Enabled = true;
                            }
                            else if (tabControl1.SelectedIndex == 1)
                            {
                                // On tab 1 the bytes go into HDXProgramId row 0, which must
                                // already exist, because this branch adds no row.
                                j = 10;
                                for (k = 0; k < 10; k++)
                                {
                                    HDXProgramId.Rows[0].Cells[k].Value = Data_RX_str.Substring(j, 2);
                                    j += 2;
                                }
                                HDXProgramId.Rows[0].Cells[k].Value = "N/A";
                                Status_textbox1.Text = "Read successful";
                                Status_textbox1.BackColor = Color.GreenYellow;
                                Textboxdata_Timer.Enabled = true;
                            }
                        }
                        else if (Trp_Type != "" && Trp_Type != "No Transponder Detected")
                        {
                            // Type names starting with "HDX" are read block by block through
                            // Read_Hdx_Uid on tab 0, or as a single ID record on tab 1.
                            if (Trp_Type.Substring(0, 3) == "HDX")
                            {
                                try
                                {
                                    if (tabControl1.SelectedIndex == 0)
                                    {
                                        // Substring(9, 4) takes four characters from position 9 of
                                        // the type name. Substring(Length - 5, 4) takes the four
                                        // characters before the last one, so a name ending in
                                        // "Test)" matches. Names shorter than 13 characters throw
                                        // into the catch below.
                                        if (Trp_Type.Substring(9, 4) == "1422" || Trp_Type.Substring(9, 4) == "1800" || Trp_Type.Substring(Trp_Type.Length - 5, 4) == "Test")
                                        {
                                            // With no UID selected, the two names listed read
                                            // unaddressed. Other matching names first fetch a UID
                                            // with a fixed frame and use reply chars 8–19 (six
                                            // bytes) as the address. active_uid is then cleared,
                                            // so the fetched value is not kept for later calls.
                                            if (active_uid == "")
                                            {
                                                if (Trp_Type == "HDX +(ISO18000-2-R/O Ind-Application)" || Trp_Type == "(HDX + (ISO18000 - TI - R / W - Application)")
                                                {
                                                    Read_Hdx_Uid(Trp_Type, active_uid);
                                                }
                                                else
                                                {
                                                    active_uid = "010380030585";
                                                    active_uid = Send_Receive_Bin_COM(active_uid, active_uid.Length / 2, 450);
                                                    // The fetched reply must be at least 20 characters
                                                    // long; a shorter one throws, and the catch below
                                                    // reports "Read Unsuccessful".
                                                    Read_Hdx_Uid(Trp_Type, active_uid.Substring(8, 12));
                                                    active_uid = "";
                                                }
                                            }
                                            else
                                            {
                                                Read_Hdx_Uid(Trp_Type, active_uid);
                                            }
                                        }
                                        else
                                        {
                                            // HDX names outside the three matches always read
                                            // unaddressed, and any UID selected earlier is
                                            // dropped.
                                            active_uid = "";
                                            Read_Hdx_Uid(Trp_Type, active_uid);
                                        }
                                    }
                                    else if (tabControl1.SelectedIndex == 1)
                                    {
                                        // The grid is emptied and given a single row of height 35
                                        // for the ID record.
                                        HDXProgramId.Rows.Clear();
                                        if (HDXProgramId.Rows.Count < 1)
                                        {
                                            HDXProgramId.Rows.Add();
                                            HDXProgramId.Rows[0].Height = 35;
                                        }
                                        // The first frame fetches eight ID bytes starting at char
                                        // 8. Reply bytes b0–b3 go to cells 4–7 and b4–b7 to cells
                                        // 0–3, so cells 0–7 read b4 b5 b6 b7 b0 b1 b2 b3. The
                                        // ISO18000 write in case 1 sends the halves back in the
                                        // opposite order.
                                        Data_RX_str = "01048003030E8A";
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 50);
                                        j = 8;
                                        for (k = 0; k < 8; k++)
                                        {
                                            if (k < 4)
                                                HDXProgramId.Rows[0].Cells[4 + k].Value = Data_RX_str.Substring(j, 2);
                                            else
                                                HDXProgramId.Rows[0].Cells[k - 4].Value = Data_RX_str.Substring(j, 2);
                                            j += 2;
                                        }
                                        // The second fixed frame supplies the two bytes at chars
                                        // 12–15 for cells 8 and 9.
                                        Data_RX_str = "01048003030387";
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 50);
                                        HDXProgramId.Rows[0].Cells[8].Value = Data_RX_str.Substring(12, 2);
                                        HDXProgramId.Rows[0].Cells[9].Value = Data_RX_str.Substring(14, 2);
                                        // Cell 10 is "N/A" and box 11 is ticked. Box 12 mirrors
                                        // Locked_HDX, which this method only reads.
                                        HDXProgramId.Rows[0].Cells[10].Value = "N/A";
                                        ((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[11])).Value = true;
                                        if (Locked_HDX)
                                        {
                                            ((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value = true;
                                        }
                                        // The fourth character from the end of Config_BYTE2
                                        // chooses the Q option. For a five-character value such as
                                        // "01101" that is index 1, the same position that the
                                        // unlocked write in case 1 sets to '1' for high Q.
                                        if (Config_BYTE2.Substring(Config_BYTE2.Length - 4, 1) == "1")
                                        {
                                            highq.Checked = true;
                                        }
                                        else
                                        {
                                            lowq.Checked = true;
                                        }
                                        // Read_Frequency(1) fills FREQ_text and leaves the status
                                        // boxes to the lines below.
                                        Read_Frequency(1);
                                    }
                                    progressBar2.Visible = false;
                                    Textboxdata_Timer.Enabled = false;
                                    // Both status boxes are set, so the message appears whichever
                                    // of tabs 0 and 1 is showing.
                                    Status_textbox.Text = Status_textbox1.Text = "Read successful";
                                    Status_textbox.BackColor = Status_textbox1.BackColor = Color.GreenYellow;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                catch
                                {
                                    // Any failure in the HDX read, including a reply too short for
                                    // its Substring calls, reports "Read Unsuccessful" in both
                                    // boxes instead of reaching the outer catch.
                                    progressBar2.Value = progressBar2.Minimum;
                                    progressBar2.Visible = false;
                                    Textboxdata_Timer.Enabled = false;
                                    Status_textbox.Text = Status_textbox1.Text = "Read Unsuccessful";
                                    Status_textbox.BackColor = Status_textbox1.BackColor = Color.Red;
                                    Textboxdata_Timer.Enabled = true;
                                }
                            }
                        }
                        else if (Trp_Type == "No Transponder Detected")
                        {
                            // When no transponder is found, the Q options, frequency text and
                            // grids are cleared. HDXProgramId row 0 gets "00" in cells 0–7; i ends
                            // at 8, so cells 8 and 9 are emptied, and that row must exist.
                            FREQ_text.Text = "";
                            highq.Checked = false;
                            lowq.Checked = false;
                            Hdx_readmemory.Visible = false;
                            reader_data.Rows.Clear();
                            if (tabControl1.SelectedIndex == 0)
                                Hdx_readmemory.Rows.Clear();
                            for (i = 0; i < 8; i++)
                                HDXProgramId.Rows[0].Cells[i].Value = "00";
                            HDXProgramId.Rows[0].Cells[i].Value = "";
                            HDXProgramId.Rows[0].Cells[i + 1].Value = "";
                            // Disabling the write button here stops a write from being started
                            // against an empty grid until the next successful read.
                            btnWritePage.Enabled = false;
                            progressBar2.Visible = false;
                            vScrollBar1.Visible = true;
                        }
                        // Ticking box 11 on every reader_data row after a read makes the next
                        // write use the shorter frame that leaves out cells 8 and 9, unless the
                        // user unticks the box.
                        foreach (DataGridViewRow dr in reader_data.Rows)
                        {
                            ((DataGridViewCheckBoxCell)(dr.Cells[11])).Value = true;
                        }
                        if (tabControl1.SelectedIndex == 3)
                        {
                            // For PaLFI, "Page" is the placeholder item. Any other item is passed
                            // to int.Parse, so a non-numeric entry would throw into the outer
                            // catch.
                            if (page_num.SelectedItem.ToString() == "Page")
                            {
                                MessageBox.Show("Please select the page number");
                            }
                            else
                            {
                                palfi_grid.Rows.Clear();
                                palfi_grid.Rows.Add();
                                palfi_grid.Rows[0].Height = 35;
                                // PaLFI read frame: 80 07 01 and the page byte make 4 bytes, hence
                                // length 04.
                                Data_RX_str = "04800701";
                                HexValue = DecToHex(int.Parse(page_num.SelectedItem.ToString()));
                                HexValue = HexValue.PadLeft(2, '0');
                                Data_RX_str += HexValue;
                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                strBCC = strBCC.PadLeft(2, '0');
                                Data_RX_str += strBCC;
                                Data_RX_str = "01" + Data_RX_str;
                                writeTXboxes(Data_RX_str);
                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 50);
                                // A "02" in chars 2–3 leaves the fresh empty row in place and
                                // reports the PaLFI as not detected.
                                if (Data_RX_str.Substring(2, 2) == "02")
                                {
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "PaLFI Not Detected";
                                    palfi_status.BackColor = Color.Red;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                else
                                {
                                    // Six bytes from char 8 fill cells 0–5, and cell 6 records the
                                    // selected page. The second digit of the lock byte, char 7,
                                    // ticks box 7 when it is "1".
                                    j = 8;
                                    for (k = 0; k < 6; k++)
                                    {
                                        palfi_grid.Rows[0].Cells[k].Value = Data_RX_str.Substring(j, 2);
                                        j += 2;
                                    }
                                    palfi_grid.Rows[0].Cells[6].Value = page_num.SelectedItem.ToString();
                                    if (Data_RX_str.Substring(7, 1) == "1")
                                    {
                                        ((DataGridViewCheckBoxCell)(palfi_grid.Rows[0].Cells[7])).Value = true;
                                    }
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "Read successful";
                                    palfi_status.BackColor = Color.GreenYellow;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                // PalFICellColor runs after both outcomes, once the grid row has
                                // been filled or left empty.
                                PalFICellColor();
                            }
                        }
                        // Trp_Type is cleared so that a later call on a tab without detection does
                        // not act on this transponder's type.
                        Trp_Type = "";
                        reader_data.ClearSelection();
                        Hdx_readmemory.ClearSelection();
                        HDXProgramId.ClearSelection();
                        palfi_grid.ClearSelection();
                        break;
                    case 1://Write Button
                        reader_data.Visible = true;
                        // Case 1 on tab 3 writes a PaLFI page. Page 3 and the placeholder are
                        // refused with a message before any frame is built.
                        if (tabControl1.SelectedIndex == 3)
                        {
                            if (page_num.SelectedItem.ToString() == "Page")
                            {
                                MessageBox.Show("Please Select the Page Number");
                            }
                            else if (page_num.SelectedItem.ToString() == "3")
                            {
                                MessageBox.Show("Page 3 is factory Locked");
                            }
                            else
                            {
                                // Pages 1 and 2 take one value from cell 5: 80 07 11, the page
                                // byte and that byte make 5. Other pages take cells 0–4: 4 + 5
                                // makes 9, hence "09".
                                if (page_num.SelectedItem.ToString() == "1" || page_num.SelectedItem.ToString() == "2")
                                {
                                    Data_RX_str = "05800711";
                                }
                                else
                                {
                                    Data_RX_str = "09800711";
                                }
                                // The page byte follows 80 07 11, and the cell values are appended
                                // as they stand. They are not checked, so each must hold exactly
                                // two hex characters for the 05 or 09 length byte to match the
                                // payload.
                                HexValue = DecToHex(int.Parse(page_num.SelectedItem.ToString()));
                                HexValue = HexValue.PadLeft(2, '0');
                                Data_RX_str += HexValue;
                                if (page_num.SelectedItem.ToString() == "1" || page_num.SelectedItem.ToString() == "2")
                                {
                                    // Pages 1 and 2 send only cell 5; the other pages send cells
                                    // 0–4 in order.
                                    Data_RX_str = Data_RX_str + palfi_grid.Rows[0].Cells[5].Value;
                                }
                                else
                                {
                                    for (i = 0; i < 5; i++)
                                    {
                                        Data_RX_str = Data_RX_str + palfi_grid.Rows[0].Cells[i].Value;
                                    }
                                }
                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                strBCC = strBCC.PadLeft(2, '0');
                                Data_RX_str += strBCC;
                                Data_RX_str = "01" + Data_RX_str;
                                writeTXboxes(Data_RX_str);
                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 50);
                                // A "not detected" reply skips the lock check and the grid update.
                                if (Data_RX_str.Substring(2, 2) == "02")
                                {
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "PaLFI Not Detected";
                                    palfi_status.BackColor = Color.Red;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                else if (Data_RX_str.Substring(7, 1) == "1")
                                {
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "Page is locked";
                                    palfi_status.BackColor = Color.Red;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                else
                                {
                                    // On success the reply's six bytes replace cells 0–5, so the
                                    // grid shows what the transponder returned rather than what
                                    // was typed.
                                    j = 8;
                                    for (k = 0; k < 6; k++)
                                    {
                                        palfi_grid.Rows[0].Cells[k].Value = Data_RX_str.Substring(j, 2);
                                        j += 2;
                                    }
                                    palfi_grid.Rows[0].Cells[6].Value = page_num.SelectedItem.ToString();
                                    if (Data_RX_str.Substring(7, 1) == "1")
                                    {
                                        ((DataGridViewCheckBoxCell)(palfi_grid.Rows[0].Cells[7])).Value = true;
                                    }
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "write successful";
                                    palfi_status.BackColor = Color.GreenYellow;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                PalFICellColor();
                            }
                        }
                        // The MPT write runs only on tab 0, and only while Trp_Type still holds
                        // the MPT name from this call's detection step.
                        if (Trp_Type == "MPT 16/17 Transponder" && tabControl1.SelectedIndex == 0)
                        {
                            try
                            {
                                reader_data.BackgroundColor = Color.White;
                                // With WriteAll ticked, every page from 1 to 17 is sent from its
                                // row, whether or not the user edited it.
                                if (WriteAll.Checked)
                                {
                                    progressBar2.Visible = true;
                                    for (i = 1; i < 18; i++)
                                    {
                                        progressBar2.PerformStep();
                                        HexValue = DecToHex(i);
                                        HexValue = HexValue.PadLeft(2, '0');
                                        // Box 11 empty or unticked: long frame 0E 80 02 11 with
                                        // the page byte, cells 8–9 and cells 0–7, 3 + 1 + 2 + 8 =
                                        // 14 = 0x0E. Box 11 ticked: 0C 80 02 15 with the page byte
                                        // and cells 0–7, 3 + 1 + 8 = 12 = 0x0C.
                                        if (((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[11])).Value == null || (bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[11])).Value) == false)
                                        {

                                            Data_RX_str = "0E800211";
                                            Data_RX_str += HexValue;
                                            Data_RX_str += ((reader_data.Rows[i - 1].Cells[8].Value)).ToString();
                                            Data_RX_str += ((reader_data.Rows[i - 1].Cells[9].Value)).ToString();
                                            reader_data.Rows[i - 1].Cells[8].Style.BackColor = Color.White;
                                            reader_data.Rows[i - 1].Cells[9].Style.BackColor = Color.White;
                                        }
                                        else
                                        {
                                            if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[11])).Value))
                                            {
                                                Data_RX_str = "0C800215";
                                                Data_RX_str += HexValue;
                                            }
                                        }
                                        // Cells 0–7 are appended after whichever header was chosen
                                        // and reset to white. A cell whose Value is null makes
                                        // ToString throw, and the inner catch reports "write
                                        // unsuccessful".
                                        for (j = 0; j < 8; j++)
                                        {
                                            Data_RX_str += ((reader_data.Rows[i - 1].Cells[j].Value)).ToString();
                                            reader_data.Rows[i - 1].Cells[j].Style.BackColor = Color.White;
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        // A "02" here means the page refused the write. All eleven
                                        // cells 10 down to 0 turn orange and a message names the
                                        // page, and the loop goes on with the next page.
                                        if (Data_RX_str.Substring(2, 2) == "02")
                                        {
                                            for (j = 0; j < 11; j++)
                                            {
                                                reader_data.Rows[i - 1].Cells[10 - j].Style.BackColor = Color.Orange;
                                            }
                                            MessageBox.Show("page" + ' ' + i + ' ' + "Already Locked");
                                        }
                                        else
                                        {
                                            // Otherwise chars 8–11 of the reply land in cells 8
                                            // and 9, because k starts at 7 and cell k + 1 is
                                            // written before k steps.
                                            k = 7;
                                            for (j = 8; j < 11; j += 2)
                                            {
                                                reader_data.Rows[i - 1].Cells[k + 1].Value = Data_RX_str.Substring(j, 2);
                                                reader_data.Rows[i - 1].Cells[k + 1].Style.BackColor = Color.White;
                                                k++;
                                            }
                                        }
                                        // A null box 12 skips the lock, and the cast below runs
                                        // only on a non-null value. When the box is ticked, the
                                        // lock frame 04 80 02 20 plus the page byte follows the
                                        // data write, so the data goes in before the page is
                                        // locked.
                                        if (((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[12])).Value == null) { }
                                        else
                                        {
                                            if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[i - 1].Cells[12])).Value))
                                            {
                                                Data_RX_str = "04800220";
                                                HexValue = DecToHex(i);
                                                HexValue = HexValue.PadLeft(2, '0');
                                                Data_RX_str += HexValue;
                                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                strBCC = strBCC.PadLeft(2, '0');
                                                Data_RX_str += strBCC;
                                                Data_RX_str = "01" + Data_RX_str;
                                                writeTXboxes(Data_RX_str);
                                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 450);
                                            }
                                        }
                                    }
                                    // The bar is reset once full, as in the multi-page read.
                                    if (progressBar2.Value == progressBar2.Maximum)
                                    {
                                        progressBar2.Value = progressBar2.Minimum;
                                    }
                                    progressBar2.Visible = false;
                                }
                                else
                                {
                                    // Without WriteAll and with PAGE_COUNT 1, only page 1 is
                                    // written from row 0; the page byte "01" is fixed in the
                                    // header strings.
                                    if (PAGE_COUNT == 1)
                                    {
                                        if (((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[11])).Value == null || (bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[11])).Value) == false)
                                        {
                                            Data_RX_str = "0E80021101";
                                            Data_RX_str += ((reader_data.Rows[0].Cells[8].Value)).ToString();
                                            Data_RX_str += ((reader_data.Rows[0].Cells[9].Value)).ToString();
                                            // In single-page mode the written cells turn
                                            // yellow-green (8–9) and green-yellow (0–7), while the
                                            // write-all loop uses white, so the colour shows which
                                            // mode last wrote the row.
                                            reader_data.Rows[0].Cells[8].Style.BackColor = Color.YellowGreen;
                                            reader_data.Rows[0].Cells[9].Style.BackColor = Color.YellowGreen;
                                        }
                                        else
                                        {
                                            if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[11])).Value))
                                            {
                                                Data_RX_str = "0C80021501";
                                            }
                                        }
                                        for (j = 0; j < 8; j++)
                                        {
                                            Data_RX_str += ((reader_data.Rows[0].Cells[j].Value)).ToString();
                                            reader_data.Rows[0].Cells[j].Style.BackColor = Color.GreenYellow;
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        // A locked page is recognised only by this exact reply.
                                        // Any other reply is treated as a success, and its chars
                                        // 8–11 go into cells 8 and 9.
                                        if (Data_RX_str == "0102801193")
                                        {
                                            for (j = 0; j < 11; j++)
                                            {
                                                reader_data.Rows[0].Cells[10 - j].Style.BackColor = Color.Orange;
                                            }
                                            MessageBox.Show("page" + ' ' + 1 + ' ' + "Already Locked");
                                        }
                                        else
                                        {
                                            k = 7;
                                            for (j = 8; j < 11; j += 2)
                                            {
                                                reader_data.Rows[0].Cells[k + 1].Value = Data_RX_str.Substring(j, 2);
                                                reader_data.Rows[0].Cells[k + 1].Style.BackColor = Color.GreenYellow;
                                                k++;
                                            }
                                        }
                                        if (((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[12])).Value == null) { }
                                        else
                                        {
                                            if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[12])).Value))
                                            {
                                                // This fixed lock frame has the same layout as the
                                                // one built per page in the WriteAll loop, for page
                                                // 01, with its check value already included.
                                                Data_RX_str = "010480022001A7";
                                                writeTXboxes(Data_RX_str);
                                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 450);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With PAGE_COUNT above 1, PAGE_WRITE entries 1 to
                                        // PAGE_COUNT - 1 hold the pages to write, and entry 0 is
                                        // not read. Example: PAGE_COUNT 3 with entries 1 and 2
                                        // equal to 4 and 9 sends rows 3 and 8 as pages 4 and 9.
                                        for (i = 0; i < PAGE_COUNT - 1; i++)
                                        {
                                            HexValue = DecToHex(PAGE_WRITE[i + 1]);
                                            HexValue = HexValue.PadLeft(2, '0');
                                            // Box 11 of each listed row is cast to bool directly,
                                            // so it must hold a value; a null throws into the
                                            // inner catch.
                                            if ((bool)((DataGridViewCheckBoxCell)(reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[11])).Value)
                                            {
                                                Data_RX_str = "0C800215";
                                                Data_RX_str += HexValue;
                                            }
                                            else
                                            {
                                                Data_RX_str = "0E800211";
                                                Data_RX_str += HexValue;
                                                Data_RX_str += ((reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[8].Value)).ToString();
                                                Data_RX_str += ((reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[9].Value)).ToString();
                                                reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[8].Style.BackColor = Color.YellowGreen;
                                                reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[9].Style.BackColor = Color.YellowGreen;
                                            }
                                            for (j = 0; j < 8; j++)
                                            {
                                                Data_RX_str += ((reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[j].Value)).ToString();
                                                reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[j].Style.BackColor = Color.GreenYellow;
                                            }
                                            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                            strBCC = strBCC.PadLeft(2, '0');
                                            Data_RX_str += strBCC;
                                            Data_RX_str = "01" + Data_RX_str;
                                            writeTXboxes(Data_RX_str);
                                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                            // As in single-page mode, only the exact reply string
                                            // counts as locked. The row turns orange and the
                                            // message shows the page number taken from PAGE_WRITE.
                                            if (Data_RX_str == "0102801193")
                                            {
                                                for (j = 0; j < 11; j++)
                                                {
                                                    reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[10 - j].Style.BackColor = Color.Orange;
                                                }
                                                MessageBox.Show("page" + ' ' + PAGE_WRITE[i + 1] + ' ' + "Already Locked");
                                            }
                                            else
                                            {
                                                k = 7;
                                                for (j = 8; j < 11; j += 2)
                                                {
                                                    reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[k + 1].Value = Data_RX_str.Substring(j, 2);
                                                    reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[k + 1].Style.BackColor = Color.GreenYellow;
                                                    k++;
                                                }
                                            }
                                            if (((DataGridViewCheckBoxCell)(reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[12])).Value == null) { }
                                            else
                                            {
                                                if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[PAGE_WRITE[i + 1] - 1].Cells[12])).Value))
                                                {
                                                    Data_RX_str = "04800220";
                                                    HexValue = DecToHex(PAGE_WRITE[i + 1]);
                                                    HexValue = HexValue.PadLeft(2, '0');
                                                    Data_RX_str += HexValue;
                                                    string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                    strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                    strBCC = strBCC.PadLeft(2, '0');
                                                    Data_RX_str += strBCC;
                                                    Data_RX_str = "01" + Data_RX_str;
                                                    writeTXboxes(Data_RX_str);
                                                    Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, 7, 450);
                                                }
                                            }
                                        }
                                        // After the loop the page list falls back to a single page
                                        // and all 18 entries are zeroed, so a later write without
                                        // WriteAll writes page 1 unless new pages are recorded.
                                        PAGE_COUNT = 1;
                                        for (i = 0; i < 18; i++)
                                        {
                                            PAGE_WRITE[i] = 0;
                                        }
                                    }
                                }
                                // Success is reported on every path through this try that does not
                                // throw, including writes where some pages were reported as
                                // already locked.
                                vScrollBar1.Visible = false;
                                Textboxdata_Timer.Enabled = false;
                                Status_textbox.Text = "write successful";
                                Status_textbox.BackColor = Color.GreenYellow;
                                Textboxdata_Timer.Enabled = true;
                            }
                            catch
                            {
                                // Any exception in the MPT write resets the bar and shows "write
                                // unsuccessful" in red; pages sent before the failure keep their
                                // new colours.
                                progressBar2.Value = progressBar2.Minimum;
                                progressBar2.Visible = false;
                                Textboxdata_Timer.Enabled = false;
                                Status_textbox.Text = "write unsuccessful";
                                Status_textbox.BackColor = Color.Red;
                                Textboxdata_Timer.Enabled = true;
                            }
                        }
                        else if (Trp_Type.Substring(0, 3) == "HDX")
                        {
                            if (tabControl1.SelectedIndex == 1)
                            {
                                // Autoinc_read holds the frequency reply and stays "" when setfreq
                                // is unticked. check_setfreq is set only when that reply's status
                                // is neither "00" nor "10", and it then skips the whole ID write.
                                string Autoinc_read = "";
                                bool check_setfreq = false;
                                // Maps the HDX type name to the application list entry.
                                // Substring(10, 14) throws on names shorter than 24 chars, which
                                // ends in the outer catch.
                                if (Trp_Type.Substring(0, 12) == "HDX +(Animal")
                                {
                                    // applicationdata is switched to entry 0 or 1 from the type
                                    // name before any frame is sent; names matching neither leave
                                    // it as it was.
                                    applicationdata.SelectedIndex = 0;
                                }
                                else if (Trp_Type.Substring(10, 14) == "Industrial Spe")
                                {
                                    applicationdata.SelectedIndex = 1;
                                }
                                if (setfreq.Checked)
                                {
                                    Autoinc_read = Write_Frequency(FREQ_text.Text);
                                    // Status "10" reports the transponder as already locked in
                                    // both boxes, but check_setfreq stays false, so the ID write
                                    // below still runs.
                                    if (Autoinc_read.Substring(4, 2) == "10")
                                    {
                                        Textboxdata_Timer.Enabled = false;
                                        Status_textbox.Text = Status_textbox1.Text = "Transponder Already Locked";
                                        Status_textbox.BackColor = Status_textbox1.BackColor = Color.Red;
                                        Textboxdata_Timer.Enabled = true;
                                    }
                                    else
                                    {
                                        // Any status other than "00" or "10" asks the user to move
                                        // the transponder and blocks the ID write for this call.
                                        if (Autoinc_read.Substring(4, 2) != "00")
                                        {
                                            MessageBox.Show("Unable to set the frequency\nPlease keep the transponder\nat a distance about 2cm away from reader antenna");
                                            check_setfreq = true;
                                        }
                                        else
                                            check_setfreq = false;
                                    }
                                }
                                if (check_setfreq == false)
                                {
                                    // For ISO18000 names the frame is 0C 80 03 13 0E with the ID
                                    // in swapped halves: cells 4–7 first, then cells 0–3, the
                                    // order the tab 1 read filled them. That is 3 + 1 + 8 = 12 =
                                    // 0x0C bytes.
                                    if (Trp_Type.Substring(6, 8) == "ISO18000")
                                    {
                                        Data_RX_str = "0C8003130E";
                                        for (i = 0; i < 8; i++)
                                        {
                                            if (i < 4)
                                                Data_RX_str += ((HDXProgramId.Rows[0].Cells[4 + i].Value)).ToString();
                                            else
                                                Data_RX_str += ((HDXProgramId.Rows[0].Cells[i - 4].Value)).ToString();
                                            // Colouring cell 7 - i reaches cells 7 down to 0, the
                                            // same eight cells that were sent.
                                            HDXProgramId.Rows[0].Cells[7 - i].Style.BackColor = Color.GreenYellow;
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        // Only a "00" status triggers the re-read with the second
                                        // fixed frame of the tab 1 read. Cells 8 and 9 come from
                                        // chars 12–15, the same positions the read used.
                                        if (Data_RX_str.Substring(4, 2) == "00")
                                        {
                                            Data_RX_str = "01048003030387";
                                            writeTXboxes(Data_RX_str);
                                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                            j = 12;
                                            for (i = 8; i < 10; i++)
                                            {
                                                HDXProgramId.Rows[0].Cells[i].Value = Data_RX_str.Substring(j, 2);
                                                HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                                j += 2;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Other HDX names send 0B 80 03 17 with cells 0–7 in
                                        // order, 3 + 8 = 11 = 0x0B bytes. When a transponder
                                        // answered, the reply's chars 8–11 give cells 8 and 9.
                                        Data_RX_str = "0B800317";
                                        for (i = 0; i < 8; i++)
                                        {
                                            Data_RX_str += ((HDXProgramId.Rows[0].Cells[i].Value)).ToString();
                                            HDXProgramId.Rows[0].Cells[7 - i].Style.BackColor = Color.GreenYellow;
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        if (Data_RX_str.Substring(2, 2) != "02")
                                        {
                                            j = 8;
                                            for (i = 8; i < 10; i++)
                                            {
                                                HDXProgramId.Rows[0].Cells[i].Value = Data_RX_str.Substring(j, 2);
                                                HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                                j += 2;
                                            }
                                        }
                                    }
                                    // When Locked_HDX is set, the ID cells turn orange and a
                                    // message is shown. Only Test types with chksubcont ticked
                                    // still send the configuration frame; nothing else is written.
                                    if (Locked_HDX)
                                    {
                                        MessageBox.Show("ID already locked");
                                        for (i = 0; i < 8; i++)
                                        {
                                            HDXProgramId.Rows[0].Cells[7 - i].Style.BackColor = Color.Orange;
                                        }
                                        if (Trp_Type.Substring(Trp_Type.Length - 5, 4) == "Test" && chksubcont.Checked)
                                        {
                                            // Configuration frame: 80 03 16 with Config_BYTE1 and
                                            // Config_BYTE2, 5 bytes, so each must be two hex
                                            // characters. Config_BYTE2 keeps its first character
                                            // and gets 'B' for high Q or '3' for low Q, and is
                                            // left unchanged when neither is ticked.
                                            Data_RX_str = "05800316";
                                            Data_RX_str += Config_BYTE1;
                                            if (highq.Checked)
                                                Config_BYTE2 = Config_BYTE2.Substring(0, 1) + 'B';
                                            else if (lowq.Checked)
                                                Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '3';
                                            Data_RX_str += Config_BYTE2;
                                            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                            strBCC = strBCC.PadLeft(2, '0');
                                            Data_RX_str += strBCC;
                                            Data_RX_str = "01" + Data_RX_str;
                                            writeTXboxes(Data_RX_str);
                                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        }
                                    }
                                    else
                                    {
                                        // With autoincid ticked and an Excel list loaded, the next
                                        // Xls_ID row (at Autoinc_count) replaces cells 0–7 and is
                                        // marked orange. Autoinc_count then moves on, so each row
                                        // is used once. This runs after the ID frame was sent, so
                                        // it fills the ID for the following write.
                                        if (autoincid.Checked)
                                        {
                                            if (xlstatus.Text == "load success")
                                            {
                                                // Going past the last grid row throws into the outer
                                                // catch, which shows the error.
                                                if (Xls_ID.Rows[Autoinc_count].Cells[0].Value == null)
                                                {
                                                    MessageBox.Show("No more Id's in the Excel sheet");
                                                }
                                                else
                                                {
                                                    for (i = 0; i < 8; i++)
                                                    {
                                                        HDXProgramId.Rows[0].Cells[i].Value = Xls_ID.Rows[Autoinc_count].Cells[i].Value;
                                                        HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.Orange;
                                                    }
                                                    Autoinc_count++;
                                                }
                                            }
                                            else
                                            {
                                                // Without a loaded list, AUTO_Increment_ID receives
                                                // the last reply together with 8 and "YES", the same
                                                // arguments the OTP write uses for an eight-byte ID.
                                                AUTO_Increment_ID(Data_RX_str, 8, "YES");
                                            }
                                        }
                                        // An unticked box 12 takes the first group of
                                        // configuration frames. A ticked box takes the second,
                                        // which also needs the frequency set successfully and a Q
                                        // option chosen.
                                        if (((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value == null || (bool)(((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value) == false)
                                        {
                                            if (Trp_Type.Substring(Trp_Type.Length - 5, 4) == "Test" && chksubcont.Checked)
                                            {
                                                Data_RX_str = "05800316";
                                                Data_RX_str += Config_BYTE1;
                                                if (highq.Checked)
                                                    Config_BYTE2 = Config_BYTE2.Substring(0, 1) + 'B';
                                                else if (lowq.Checked)
                                                    Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '3';
                                                Data_RX_str += Config_BYTE2;
                                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                strBCC = strBCC.PadLeft(2, '0');
                                                Data_RX_str += strBCC;
                                                Data_RX_str = "01" + Data_RX_str;
                                                writeTXboxes(Data_RX_str);
                                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                            }
                                            else
                                            {
                                                // For non-Test types Config_BYTE2 is handled here as
                                                // a binary digit string. Its second character
                                                // becomes '1' for high Q or '0' otherwise, and the
                                                // first character and characters 2–4 are kept, so it
                                                // must be at least five characters long.
                                                Data_RX_str = "05800316";
                                                Data_RX_str += Config_BYTE1;
                                                if (highq.Checked)
                                                {
                                                    Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '1' + Config_BYTE2.Substring(2, 3);
                                                }
                                                else
                                                {
                                                    Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '0' + Config_BYTE2.Substring(2, 3);
                                                }
                                                // Convert.ToInt32(…, 2) and then "X2" turn it into
                                                // hex text: "01101" becomes 13 and then "0D".
                                                // Config_BYTE2 keeps this two-character hex value
                                                // from then on.
                                                Config_BYTE2 = String.Format("{0:X2}", Convert.ToInt32(Config_BYTE2, 2));
                                                Data_RX_str += Config_BYTE2;
                                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                strBCC = strBCC.PadLeft(2, '0');
                                                Data_RX_str += strBCC;
                                                Data_RX_str = "01" + Data_RX_str;
                                                writeTXboxes(Data_RX_str);
                                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                            }
                                        }
                                        else
                                        {
                                            // Locking needs setfreq ticked. Autoinc_read is then
                                            // non-empty, because a ticked setfreq means
                                            // Write_Frequency ran above, so its Substring calls
                                            // have text to read.
                                            if (!setfreq.Checked)
                                            {
                                                MessageBox.Show("Please set the frequency and then lock the transponder");
                                            }
                                            else
                                            {
                                                // A frequency status other than "00" is reported
                                                // before the missing Q choice. Only when both checks
                                                // pass is the lock configuration sent.
                                                if ((!highq.Checked && !lowq.Checked) || Autoinc_read.Substring(4, 2) != "00")
                                                {
                                                    if (Autoinc_read.Substring(4, 2) != "00")
                                                    {
                                                        MessageBox.Show("Please keep the transponder in specified distance and then lock");
                                                    }
                                                    else
                                                        MessageBox.Show("Please select HighQ or LowQ to lock the Transponder");
                                                }
                                                else
                                                {
                                                    if (Trp_Type.Substring(Trp_Type.Length - 5, 4) == "Test" && chksubcont.Checked)
                                                    {
                                                        Data_RX_str = "05800316";
                                                        Data_RX_str += Config_BYTE1;
                                                        if (highq.Checked)
                                                            Config_BYTE2 = Config_BYTE2.Substring(0, 1) + 'B';
                                                        else if (lowq.Checked)
                                                            Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '3';
                                                        Data_RX_str += Config_BYTE2;
                                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                        strBCC = strBCC.PadLeft(2, '0');
                                                        Data_RX_str += strBCC;
                                                        Data_RX_str = "01" + Data_RX_str;
                                                        writeTXboxes(Data_RX_str);
                                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                                    }
                                                    else
                                                    {
                                                        // For non-Test types the lock frame replaces
                                                        // Config_BYTE2's second character with '8' for high
                                                        // Q or '0' for low Q.
                                                        if ((bool)(((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value))
                                                        {
                                                            Data_RX_str = "05800316";
                                                            Data_RX_str += Config_BYTE1;
                                                            if (highq.Checked)
                                                                Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '8';
                                                            else if (lowq.Checked)
                                                                Config_BYTE2 = Config_BYTE2.Substring(0, 1) + '0';
                                                            Data_RX_str += Config_BYTE2;
                                                            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                                            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                                            strBCC = strBCC.PadLeft(2, '0');
                                                            Data_RX_str += strBCC;
                                                            Data_RX_str = "01" + Data_RX_str;
                                                            writeTXboxes(Data_RX_str);
                                                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        // "Write successful" is shown only when the last reply
                                        // came from the transponder with status "00".
                                        Textboxdata_Timer.Enabled = false;
                                        if (Data_RX_str.Substring(0, 2) == "01" && Data_RX_str.Substring(2, 2) != "02" && Data_RX_str.Substring(4, 2) == "00")
                                        {
                                            Status_textbox.Text = Status_textbox1.Text = "Write successful";
                                            Status_textbox.BackColor = Status_textbox1.BackColor = Color.GreenYellow;
                                        }
                                        else
                                        {
                                            Status_textbox.Text = Status_textbox1.Text = "Write unsuccessful";
                                            Status_textbox.BackColor = Status_textbox1.BackColor = Color.Red;
                                        }
                                        Textboxdata_Timer.Enabled = true;
                                    }
                                }
                            }

                            else if (tabControl1.SelectedIndex == 0)
                            {
                                // On tab 0 an HDX write goes block by block through Write_Hdx_Uid,
                                // addressed when active_uid holds a UID.
                                Write_Hdx_Uid(Trp_Type, active_uid);
                            }
                        }
                        else if (Trp_Type == "TI-Read/Write Transponder" && tabControl1.SelectedIndex == 1)
                        {
                            // For the TI read/write type on tab 1, box 11 is unticked on every row
                            // and columns 8 and 9 become editable; the frame below sends all ten
                            // cells 0–9.
                            foreach (DataGridViewRow dr in HDXProgramId.Rows)
                            {
                                ((DataGridViewCheckBoxCell)(dr.Cells[11])).Value = false;
                            }
                            HDXProgramId.Columns[8].ReadOnly = false;
                            HDXProgramId.Columns[9].ReadOnly = false;
                            // A 3-byte 83 23 00 frame goes out first, and its reply is overwritten
                            // without being checked.
                            Data_RX_str = "03832300";
                            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                            strBCC = strBCC.PadLeft(2, '0');
                            Data_RX_str += strBCC;
                            Data_RX_str = "01" + Data_RX_str;
                            writeTXboxes(Data_RX_str);
                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                            // The ten-byte frame is 0D 80 03 18 with cells 0–9, 3 + 10 = 13 = 0x0D
                            // bytes. The reply's ten bytes from char 8 then overwrite cells 0–9,
                            // so the grid shows what came back.
                            Data_RX_str = "0D800318";
                            for (i = 0; i < 10; i++)
                            {
                                Data_RX_str += ((HDXProgramId.Rows[0].Cells[i].Value)).ToString();
                                HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                            }
                            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                            strBCC = strBCC.PadLeft(2, '0');
                            Data_RX_str += strBCC;
                            Data_RX_str = "01" + Data_RX_str;
                            writeTXboxes(Data_RX_str);
                            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                            j = 8;
                            for (i = 0; i < 10; i++)
                            {
                                HDXProgramId.Rows[0].Cells[i].Value = Data_RX_str.Substring(j, 2);
                                HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                j += 2;
                            }
                            // AUTO_Increment_ID gets this reply with 10 and "NO", where the
                            // eight-byte types pass 8 and "YES".
                            if (autoincid.Checked)
                            {
                                AUTO_Increment_ID(Data_RX_str, 10, "NO");
                            }
                            Textboxdata_Timer.Enabled = false;
                            Status_textbox1.Text = "Write successful";
                            Status_textbox1.BackColor = Color.GreenYellow;
                            Textboxdata_Timer.Enabled = true;
                        }
                        else if (Trp_Type == "Read/Write Transponder" || Trp_Type == "Read Only Transponder" || Trp_Type == "TMS37124 OTP Transponder")
                        {
                            i = 0;
                            if (Trp_Type == "Read Only Transponder")
                            {
                                Textboxdata_Timer.Enabled = false;
                                // A read-only transponder is refused in both status boxes, and no
                                // frame is sent.
                                Status_textbox.Text = Status_textbox1.Text = "Cannot Write R/O Transponder";
                                Status_textbox.BackColor = Status_textbox1.BackColor = Color.Red;
                                Textboxdata_Timer.Enabled = true;
                            }
                            else if (Trp_Type == "Read/Write Transponder" || Trp_Type == "TMS37124 OTP Transponder")
                            {
                                if (tabControl1.SelectedIndex == 0)
                                {
                                    // On tab 0 the header is 80 01. With box 11 ticked the frame
                                    // is 0D 80 01 15, two fixed bytes (BB7B for the OTP type, BBEB
                                    // otherwise) and cells 0–7, 3 + 2 + 8 = 13. Box 11 must hold a
                                    // value for the cast; a read leaves it ticked.
                                    Data_RX_str = "8001";
                                    if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[11])).Value))
                                    {
                                        Data_RX_str = "0D" + Data_RX_str;
                                        Data_RX_str += "15";
                                        if (Trp_Type == "TMS37124 OTP Transponder")
                                            Data_RX_str += "BB7B";
                                        else
                                            Data_RX_str += "BBEB";
                                        for (i = 0; i < 8; i++)
                                        {
                                            Data_RX_str += ((reader_data.Rows[0].Cells[i].Value)).ToString();
                                            reader_data.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        // i is 8 after the loop, so reply chars 8–11 go into cells
                                        // 8 and 9.
                                        for (k = 8; k < 11; k += 2)
                                        {
                                            reader_data.Rows[0].Cells[i].Value = Data_RX_str.Substring(k, 2);
                                            reader_data.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                            i++;
                                        }
                                    }
                                    else
                                    {
                                        // With box 11 unticked the frame is 0F 80 01 11, the two
                                        // fixed bytes, cells 8–9 and then cells 0–7, 3 + 2 + 2 + 8
                                        // = 15 = 0x0F. The reply is not copied back here; cells
                                        // 0–9 are only coloured when a transponder answered.
                                        Data_RX_str = "0F" + Data_RX_str;
                                        Data_RX_str += "11";
                                        if (Trp_Type == "TMS37124 OTP Transponder")
                                            Data_RX_str += "BB7B";
                                        else
                                            Data_RX_str += "BBEB";
                                        Data_RX_str += ((reader_data.Rows[0].Cells[8].Value)).ToString();
                                        Data_RX_str += ((reader_data.Rows[0].Cells[9].Value)).ToString();
                                        for (i = 0; i < 8; i++)
                                        {
                                            Data_RX_str += ((reader_data.Rows[0].Cells[i].Value)).ToString();
                                        }
                                        string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                        strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                        strBCC = strBCC.PadLeft(2, '0');
                                        Data_RX_str += strBCC;
                                        Data_RX_str = "01" + Data_RX_str;
                                        writeTXboxes(Data_RX_str);
                                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                        if (Data_RX_str.Substring(2, 2) != "02")
                                        {
                                            for (j = 0; j < 10; j++)
                                            {
                                                reader_data.Rows[0].Cells[j].Style.BackColor = Color.GreenYellow;
                                            }
                                        }
                                    }
                                    // Auto_Inc passes arguments that match the frame just sent: 8
                                    // and "YES" after the short frame, 10 and "NO" after the long
                                    // one.
                                    if (Auto_Inc.Checked)
                                    {
                                        if ((bool)(((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[11])).Value))
                                        {
                                            AUTO_Increment_ID(Data_RX_str, 8, "YES");
                                        }
                                        else
                                        {
                                            AUTO_Increment_ID(Data_RX_str, 10, "NO");
                                        }
                                    }
                                    // These types take no lock. Any non-null value in box 12,
                                    // ticked or not, shows a message and resets the box to null.
                                    if (((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[12])).Value == null) { }
                                    else
                                    {
                                        MessageBox.Show("Cannot lock this transponder");
                                        ((DataGridViewCheckBoxCell)(reader_data.Rows[0].Cells[12])).Value = null;
                                    }
                                    Textboxdata_Timer.Enabled = false;
                                    Status_textbox.Text = "Write successful";
                                    Status_textbox.BackColor = Color.GreenYellow;
                                    Textboxdata_Timer.Enabled = true;
                                     vScrollBar1.Visible = true;
                                }
                                else if (tabControl1.SelectedIndex == 1 && Trp_Type == "TMS37124 OTP Transponder")
                                {
                                    // The tab 1 OTP write builds the same two frames from
                                    // HDXProgramId with BB7B fixed. In the long form cells 8–9
                                    // come after cells 0–7, while the tab 0 form puts them first.
                                    Data_RX_str = "8001";
                                    if ((bool)(((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[11])).Value))
                                    {
                                        Data_RX_str = "0D" + Data_RX_str;
                                        Data_RX_str += "15BB7B";
                                        for (i = 0; i < 8; i++)
                                        {
                                            Data_RX_str += ((HDXProgramId.Rows[0].Cells[i].Value)).ToString();
                                            HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                        }
                                    }
                                    else
                                    {
                                        Data_RX_str = "0F" + Data_RX_str;
                                        Data_RX_str += "11BB7B";
                                        for (i = 0; i < 8; i++)
                                        {
                                            Data_RX_str += ((HDXProgramId.Rows[0].Cells[i].Value)).ToString();
                                            HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                        }
                                        Data_RX_str += ((HDXProgramId.Rows[0].Cells[8].Value)).ToString();
                                        Data_RX_str += ((HDXProgramId.Rows[0].Cells[9].Value)).ToString();
                                    }
                                    string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                    strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                    strBCC = strBCC.PadLeft(2, '0');
                                    Data_RX_str += strBCC;
                                    Data_RX_str = "01" + Data_RX_str;
                                    writeTXboxes(Data_RX_str);
                                    Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                    // Success is judged by a following plain read, using the same
                                    // fixed frame as the read-only read. Chars 2–3 equal to "0C"
                                    // count as written; the write reply itself is not examined.
                                    Data_RX_str = "010380000083";
                                    Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                                    if (Data_RX_str.Substring(2, 2) == "0C")
                                    {
                                        // i is 8 after either loop above, so the read's chars 8–11
                                        // fill cells 8 and 9.
                                        for (k = 8; k < 11; k += 2)
                                        {
                                            HDXProgramId.Rows[0].Cells[i].Value = Data_RX_str.Substring(k, 2);
                                            HDXProgramId.Rows[0].Cells[i].Style.BackColor = Color.GreenYellow;
                                            i++;
                                        }
                                        Textboxdata_Timer.Enabled = false;
                                        Status_textbox1.Text = "Write successful";
                                        Status_textbox1.BackColor = Color.GreenYellow;
                                        Textboxdata_Timer.Enabled = true;
                                        // The Excel auto-increment works as in the HDX branch: the
                                        // next Xls_ID row fills cells 0–7 in orange, and
                                        // Autoinc_count steps past it.
                                        if (autoincid.Checked)
                                        {
                                            if (xlstatus.Text == "load success")
                                            {
                                                if (Xls_ID.Rows[Autoinc_count].Cells[0].Value == null)
                                                {
                                                    MessageBox.Show("No more Id's in the Excel sheet");
                                                }
                                                else
                                                {
                                                    for (j = 0; j < 8; j++)
                                                    {
                                                        HDXProgramId.Rows[0].Cells[j].Value = Xls_ID.Rows[Autoinc_count].Cells[j].Value;
                                                        HDXProgramId.Rows[0].Cells[j].Style.BackColor = Color.Orange;
                                                    }
                                                    Autoinc_count++;
                                                }
                                            }
                                            else
                                            {
                                                AUTO_Increment_ID(Data_RX_str, 8, "YES");
                                            }
                                        }
                                        if (((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value == null) { }
                                        else
                                        {
                                            MessageBox.Show("Cannot lock this transponder");
                                            ((DataGridViewCheckBoxCell)(HDXProgramId.Rows[0].Cells[12])).Value = null;
                                        }
                                    }
                                    else
                                    {
                                        // When the read does not return "0C", only "Error Write"
                                        // is shown. No auto-increment runs and box 12 is left
                                        // untouched.
                                        Textboxdata_Timer.Enabled = false;
                                        Status_textbox1.Text = "Error Write"; ;
                                        Status_textbox1.BackColor = Color.Red;
                                        Textboxdata_Timer.Enabled = true;
                                    }
                                }
                            }
                        }
                        else if (Trp_Type == "No Transponder Detected")
                        {
                            // With no transponder found, the write reports "Error Write" in both
                            // boxes and clears the HDX block grid on tab 0.
                            if (tabControl1.SelectedIndex == 0)
                                Hdx_readmemory.Rows.Clear();
                            Textboxdata_Timer.Enabled = false;
                            Status_textbox.Text = Status_textbox1.Text = "Error Write";
                            Status_textbox.BackColor = Status_textbox1.BackColor = Color.Red;
                            Textboxdata_Timer.Enabled = true;
                            vScrollBar1.Visible = true;
                            progressBar2.Visible = false;
                        }
                        // As after a read, the type and all grid selections are cleared, so the
                        // next call starts from detection.
                        Trp_Type = "";
                        reader_data.ClearSelection();
                        Hdx_readmemory.ClearSelection();
                        HDXProgramId.ClearSelection();
                        palfi_grid.ClearSelection();
                        break;
                    case 2:
                        // Case 2 locks a PaLFI page on tab 3 only. The placeholder and page 3 are
                        // refused in the same way as in the write.
                        if (tabControl1.SelectedIndex == 3)
                        {
                            if (page_num.SelectedItem.ToString() == "Page")
                            {
                                MessageBox.Show("Please Select the Page Number");
                            }
                            else if (page_num.SelectedItem.ToString() == "3")
                            {
                                MessageBox.Show("Page 3 is factory Locked");
                            }
                            else
                            {
                                // Lock frame: 80 07 20 and the page byte, 4 bytes, hence length
                                // 04.
                                Data_RX_str = "04800720";
                                HexValue = DecToHex(int.Parse(page_num.SelectedItem.ToString()));
                                HexValue = HexValue.PadLeft(2, '0');
                                Data_RX_str += HexValue;
                                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                                strBCC = strBCC.PadLeft(2, '0');
                                Data_RX_str += strBCC;
                                Data_RX_str = "01" + Data_RX_str;
                                writeTXboxes(Data_RX_str);
                                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 50);
                                if (Data_RX_str.Substring(2, 2) == "02")
                                {
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "PaLFI Not Detected";
                                    palfi_status.BackColor = Color.Red;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                else
                                {
                                    ((DataGridViewCheckBoxCell)(palfi_grid.Rows[0].Cells[7])).Value = true;
                                    Textboxdata_Timer.Enabled = false;
                                    palfi_status.Text = "lock successful";
                                    palfi_status.BackColor = Color.GreenYellow;
                                    Textboxdata_Timer.Enabled = true;
                                }
                                PalFICellColor();
                            }
                        }

                        break;
                    case 3:
                        break;
                    case 4:
                        // Battery query with a fixed 6-byte frame. Reply chars 8–9 give 00 for
                        // low, 01 or 02 for medium and 03 for full. Any other value leaves
                        // battery_info as it was, text and colour included.
                        Data_RX_str = "0103800733B7";
                        writeTXboxes(Data_RX_str);
                        Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                        Textboxdata_Timer.Enabled = false;
                        // A "02" in chars 2–3 reports the PaLFI as not found, and the battery byte
                        // is not read.
                        if (Data_RX_str.Substring(2, 2) == "02")
                        {
                            battery_info.Text = "PaLFI Not Found";
                            battery_info.BackColor = Color.Red;
                        }
                        else
                        {
                            if (Data_RX_str.Substring(8, 2) == "01" || Data_RX_str.Substring(8, 2) == "02")
                            {
                                battery_info.Text = "Battery Medium";
                                battery_info.BackColor = Color.Yellow;
                            }
                            else if (Data_RX_str.Substring(8, 2) == "00")
                            {
                                battery_info.Text = "Battery Low";
                                battery_info.BackColor = Color.Orange;
                            }
                            else if (Data_RX_str.Substring(8, 2) == "03")
                            {
                                battery_info.Text = "Battery Full";
                                battery_info.BackColor = Color.GreenYellow;
                            }
                        }
                        Textboxdata_Timer.Enabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trp_Type = "";
                // ex.Message is shown unchanged, so a reply too short for a Substring call shows
                // the framework's argument-range text.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads the HDX+ memory into Hdx_readmemory, two 4-byte blocks a row: the block number,
        /// 8 byte cells and a lock box from the reply's lock flag (byte 3). With a uid each read
        /// is addressed (80 03 02 + uid + block), without one it is the plain read (80 03 03 +
        /// block). A reply without data throws, and the caller reports the failure.
        /// </summary>
        private void Read_Hdx_Uid(string type, string uid)
        {
            string Data_RX_str, strBCC, HexValue;
            char[] string_convc3;
            int row, k;

            // reader_data is hidden, so only the block grid shows while HDX memory is listed.
            reader_data.Visible = false;
            Hdx_readmemory.Rows.Clear();
            Hdx_readmemory.Visible = true;
            // The memory has 16 blocks, 00 to 0F, so 8 reads cover it.
            for (int block = 0; block < 16; block += 2)
            {
                // Each pass reads block 0, 2, …, 14, and each reply carries eight bytes.
                // Unaddressed, 80 03 03 and the block byte make 4 bytes (04). Addressed, 80 03 02,
                // six UID bytes and the block byte make 10 (0A), so uid must be 12 hex characters.
                HexValue = DecToHex(block).PadLeft(2, '0');
                if (uid == "")
                    Data_RX_str = "04800303";
                else
                    Data_RX_str = "0A800302" + uid;
                Data_RX_str += HexValue;
                string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                strBCC = strBCC.PadLeft(2, '0');
                Data_RX_str += strBCC;
                Data_RX_str = "01" + Data_RX_str;
                writeTXboxes(Data_RX_str);
                Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                // Rows.Add returns the new row's index, so each pass fills its own row, and the
                // rows end up in block order.
                row = Hdx_readmemory.Rows.Add();
                Hdx_readmemory.Rows[row].Cells[0].Value = HexValue;
                for (k = 0; k < 8; k++)
                {
                    // Cells 1–8 take reply chars 8–23 in order. A reply shorter than 24 characters
                    // throws, and the exception passes to the caller.
                    Hdx_readmemory.Rows[row].Cells[k + 1].Value = Data_RX_str.Substring(8 + 2 * k, 2);
                }
                ((DataGridViewCheckBoxCell)(Hdx_readmemory.Rows[row].Cells[9])).Value = Data_RX_str.Substring(6, 2) == "01";
            }
        }

        /// <summary>
        /// Writes back each Hdx_readmemory row with a cell that Control_KeyPress coloured orange:
        /// 80 03 13 + block + 8 bytes, or with a uid 80 03 12 + uid + block + 8 bytes. A locked
        /// row, or a read-only type, is refused before any frame is sent.
        /// </summary>
        private void Write_Hdx_Uid(string type, string uid)
        {
            // status starts as success and is overwritten by each refusal or error, so the last
            // problem found is the one shown. When no row was edited nothing is sent and the text
            // stays "Write successful".
            string Data_RX_str, strBCC, status = "Write successful";
            char[] string_convc3;
            bool edited;
            int k;

            reader_data.Visible = false;
            // Any type name containing "R/O" is refused before the rows are looked at.
            if (type.Contains("R/O"))
                status = "Cannot Write R/O Transponder";
            else
            {
                foreach (DataGridViewRow dr in Hdx_readmemory.Rows)
                {
                    edited = false;
                    // Only cells 1–8 are checked for orange; the block number in cell 0 and the
                    // lock box in cell 9 do not count as edits.
                    for (k = 1; k < 9; k++)
                    {
                        if (dr.Cells[k].Style.BackColor == Color.Orange) edited = true;
                    }
                    if (!edited) continue;
                    // Box 9 is cast to bool directly. Rows filled by Read_Hdx_Uid always hold a
                    // bool there. A locked row keeps its orange cells and is not sent.
                    if ((bool)(((DataGridViewCheckBoxCell)(dr.Cells[9])).Value))
                    {
                        status = "Block " + dr.Cells[0].Value + " is locked";
                        continue;
                    }
                    // 80 03 13, the block and 8 bytes make 12 (0x0C); the uid adds 6 (0x12).
                    if (uid == "")
                        Data_RX_str = "0C800313";
                    else
                        Data_RX_str = "12800312" + uid;
                    // Cell 0 holds the block number stored by the read, so each row is written
                    // back to the block it came from. Its eight bytes follow as typed, each
                    // expected to be two hex characters.
                    Data_RX_str += dr.Cells[0].Value.ToString();
                    for (k = 1; k < 9; k++)
                    {
                        Data_RX_str += dr.Cells[k].Value.ToString();
                    }
                    string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
                    strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
                    strBCC = strBCC.PadLeft(2, '0');
                    Data_RX_str += strBCC;
                    Data_RX_str = "01" + Data_RX_str;
                    writeTXboxes(Data_RX_str);
                    Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
                    // A missing transponder or a status other than "00" leaves the row orange, so
                    // a later call sends it again. Success turns cells 1–8 green, which takes the
                    // row out of the next call.
                    if (Data_RX_str.Substring(2, 2) == "02" || Data_RX_str.Substring(4, 2) != "00")
                    {
                        status = "Error Write";
                        continue;
                    }
                    for (k = 1; k < 9; k++)
                    {
                        dr.Cells[k].Style.BackColor = Color.GreenYellow;
                    }
                }
            }
            Textboxdata_Timer.Enabled = false;
            Status_textbox.Text = status;
            // Only the exact text "Write successful" is shown in green; every other status,
            // including the locked-block message, is shown in red.
            Status_textbox.BackColor = status == "Write successful" ? Color.GreenYellow : Color.Red;
            Textboxdata_Timer.Enabled = true;
        }

        /// <summary>
        /// Reads the transponder's frequency in Hz (80 03 08, 3 bytes from reply byte 4) into
        /// FREQ_text. Called with 2 from read_freq_Click it reports on Status_textbox1 itself;
        /// the tab 1 read calls it with 1 and reports for both.
        /// </summary>
        private void Read_Frequency(int caller)
        {
            string Data_RX_str, strBCC;
            char[] string_convc3;

            // The frequency query is 80 03 08, 3 bytes, hence length 03.
            Data_RX_str = "03800308";
            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
            strBCC = strBCC.PadLeft(2, '0');
            Data_RX_str += strBCC;
            Data_RX_str = "01" + Data_RX_str;
            writeTXboxes(Data_RX_str);
            Data_RX_str = Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
            // When no transponder is detected, FREQ_text is emptied. Otherwise chars 8–13 are
            // parsed as hex: "01E240" shows as 123456.
            if (Data_RX_str.Substring(2, 2) == "02")
                FREQ_text.Text = "";
            else
                FREQ_text.Text = int.Parse(Data_RX_str.Substring(8, 6), System.Globalization.NumberStyles.HexNumber).ToString();
            // Only caller 2 writes Status_textbox1; with any other value the status is left to the
            // caller.
            if (caller == 2)
            {
                Textboxdata_Timer.Enabled = false;
                if (Data_RX_str.Substring(2, 2) == "02")
                {
                    Status_textbox1.Text = "No Transponder Detected";
                    Status_textbox1.BackColor = Color.Red;
                }
                else
                {
                    Status_textbox1.Text = "Read successful";
                    Status_textbox1.BackColor = Color.GreenYellow;
                }
                Textboxdata_Timer.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the frequency in Hz (80 03 09 and 3 bytes) and returns the reply, whose status
        /// (chars 4-5) the caller reads.
        /// </summary>
        private string Write_Frequency(string frequency)
        {
            string Data_RX_str, strBCC;
            char[] string_convc3;

            // ToString("X6") writes the frequency as six hex digits: "123456" becomes "01E240". 80
            // 03 09 and three bytes make 6, hence length 06. Values up to 16777215 fit those six
            // digits, and non-numeric text makes int.Parse throw to the caller.
            Data_RX_str = "06800309" + int.Parse(frequency).ToString("X6");
            string_convc3 = Data_RX_str.ToCharArray(0, Data_RX_str.Length);
            strBCC = BCC_Calc1(string_convc3, Data_RX_str.Length);
            strBCC = strBCC.PadLeft(2, '0');
            Data_RX_str += strBCC;
            Data_RX_str = "01" + Data_RX_str;
            writeTXboxes(Data_RX_str);
            // The raw reply is returned unchanged. The caller reads its status at chars 4–5, where
            // "00" lets the ID write go ahead.
            return Send_Receive_Bin_COM(Data_RX_str, Data_RX_str.Length / 2, 450);
        }
    }
}
