/*
 * Drives a reader over a serial port from a Windows Forms window: it finds the port the reader
 * answers on, sends frames given as hex strings, collects the binary reply, and keeps a rolling
 * log of sent and received frames in the list boxes of the selected tab. A timer tick refreshes
 * the system port list. With auto search ticked, it probes each port in turn with a fixed request
 * until one answers with 0x01; otherwise a pick in the combo box probes that port. Both paths
 * store the chosen port in the shared ActiveComPort, which Set_serialPort1_Port reads before every
 * open. Each exchange closes, configures, opens, writes, polls for the reply and ends by closing
 * the port again. A registry walk pairs port names with device names for the OwnComPort list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO.Ports;
using System.Data;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace Microreader_Demo_Software
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Reusable Functions

        /// <summary>
        /// Appends a sent frame to a history of at most 20 entries and redraws the Tx list of the
        /// selected tab, newest first. command_inc_Tx is the slot for the next entry and holds at
        /// 20 once the history is full. On the third call from empty, the frame goes to slot 2 and
        /// the list reads slot 2 as Tx3, then Tx2, then Tx1.
        /// </summary>
        private void writeTXboxes(string receiveddata)
        {
                // When the history is full, slot 0 is dropped by shifting slots 1..19 down one,
                // and the new frame goes into slot 19, so the oldest frame is the one lost.
                if (command_inc_Tx == 20)
                {
                    command_inc_Tx = 19;
                    Command_array_tx[0] = "";
                    for (int count = 0; count < command_inc_Tx; count++) Command_array_tx[count] = Command_array_tx[count + 1];
                    Command_array_tx[command_inc_Tx] = receiveddata;
                }
                else
                {
                    Command_array_tx[command_inc_Tx] = receiveddata;
                }

                // Only the list box of tabs 0 to 3 is redrawn. The lists on other tabs keep what
                // they showed until a frame is logged while their tab is selected. Labels count
                // from 1, so a full history shows Tx20 down to Tx1.
                if (tabControl1.SelectedIndex == 0)
                {
                    listBox3.Items.Clear();
                    for (int count = 0; count <= command_inc_Tx; count++) listBox3.Items.Add(Command_array_tx[command_inc_Tx - count] + "   <--Tx" + (command_inc_Tx - count + 1));
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    listBox1.Items.Clear();
                    for (int count = 0; count <= command_inc_Tx; count++) listBox1.Items.Add(Command_array_tx[command_inc_Tx - count] + "   <--Tx" + (command_inc_Tx - count + 1));
                }
                else if (tabControl1.SelectedIndex == 2)
                {
                    listBox9.Items.Clear();
                    for (int count = 0; count <= command_inc_Tx; count++) listBox9.Items.Add(Command_array_tx[command_inc_Tx - count] + "   <--Tx" + (command_inc_Tx - count + 1));
                }
                
                else if (tabControl1.SelectedIndex == 3)
                {
                    listBox6.Items.Clear();
                    for (int count = 0; count <= command_inc_Tx; count++) listBox6.Items.Add(Command_array_tx[command_inc_Tx - count] + "   <--Tx" + (command_inc_Tx - count + 1));
                }

                // Moves to the next free slot. After a shift this goes from 19 back to 20, so the
                // next call shifts again.
                if (command_inc_Tx < 20) command_inc_Tx++; else command_inc_Tx = 20;

        }

        /// <summary>
        /// The same rolling 20-entry history as writeTXboxes, but for received frames, with
        /// command_inc_Rx as its slot counter and the Rx list boxes of tabs 0 to 3.
        /// </summary>
        private void writeRXboxes(string receiveddata)
        {
                if (command_inc_Rx == 20)
                {
                    command_inc_Rx = 19;
                    Command_array_rx[0] = "";
                    for (int count = 0; count < command_inc_Rx; count++) Command_array_rx[count] = Command_array_rx[count + 1];
                    Command_array_rx[command_inc_Rx] = receiveddata;
                }
                else
                {
                    Command_array_rx[command_inc_Rx] = receiveddata;
                }

                if (tabControl1.SelectedIndex == 0)
                {
                    listBox4.Items.Clear();
                    for (int count = 0; count <= command_inc_Rx; count++) listBox4.Items.Add(Command_array_rx[command_inc_Rx - count] + "  <--Rx" + (command_inc_Rx - count + 1));
                }
                else if (tabControl1.SelectedIndex == 1)
                {
                    listBox2.Items.Clear();
                    for (int count = 0; count <= command_inc_Rx; count++) listBox2.Items.Add(Command_array_rx[command_inc_Rx - count] + "  <--Rx" + (command_inc_Rx - count + 1));
                }
                else if (tabControl1.SelectedIndex == 2)
                {
                    listBox8.Items.Clear();
                    for (int count = 0; count <= command_inc_Rx; count++) listBox8.Items.Add(Command_array_rx[command_inc_Rx - count] + "  <--Rx" + (command_inc_Rx - count + 1));
                }
                
                else if (tabControl1.SelectedIndex == 3)
                {
                    listBox5.Items.Clear();
                    for (int count = 0; count <= command_inc_Rx; count++) listBox5.Items.Add(Command_array_rx[command_inc_Rx - count] + "  <--Rx" + (command_inc_Rx - count + 1));
                }

                if (command_inc_Rx < 20) command_inc_Rx++; else command_inc_Rx = 20;

        }

        /// <summary>
        /// The check byte of a frame: the XOR of the hex byte pairs of the text, as hex without
        /// padding, so "03800000" gives "83".
        /// </summary>
        private string BCC_Calc1(char[] data, int length)
        {
            int bcc = 0;
            // Stops when fewer than two characters are left, so an odd last character is skipped,
            // and only the first length characters are read. A result below 0x10 comes out as one
            // digit, as in "5".
            for (int count = 0; count + 1 < length; count = count + 2)
            {
                bcc ^= Convert.ToInt32(new string(data, count, 2), 16);
            }
            return bcc.ToString("X");
        }

        /// <summary>
        /// Uppercase hex without padding, so 10 gives "A" and 255 gives "FF".
        /// </summary>
        private string DecToHex(int value)
        {
            return value.ToString("X");
        }
        #endregion

        #region Auto Base Station Search

        /// <summary>
        /// Probes every listed port in order through ComSearch_Direct until one answers, and shows
        /// progress meanwhile. The checkbox is hidden so it cannot be changed during the search.
        /// </summary>
        private void SearchFor_Reader_ComPort(object sender, System.EventArgs e)
        {
            AutoComPortSearch_checkBox.Visible = false;
            bool Rx_flag = false;

            ComProgress.Visible = true;
            progressBar1.Value = 1;
            progressBar1.Maximum = 10;

            comports_main = SerialPort.GetPortNames(); // Make COM port list fully up-to-date

            for (int count = 0; count < comports_main.Length; count++)
            {
                if (progressBar1.Value < progressBar1.Maximum)
                {
                    // The bar goes 1, 4, 7 and then stays at 7 for further ports, since it only
                    // steps while below 7.
                    if (progressBar1.Value < 7) progressBar1.Value = progressBar1.Value + 3;
                    progressBar1.Refresh();
                }
                else
                {
                    progressBar1.Value = 1;
                }
                Rx_flag = ComSearch_Direct(comports_main[count]);
                toolStripStatusLabel1.Visible = true; 
                // A reply ends the loop by pushing count past the list length; ComSearch_Direct
                // has already set ActiveComPort and the status text. Each failed port writes the
                // not-found message, so that message is left after a run with no reply. With no
                // ports at all the loop does not run and the status stays as it was.
                if (Rx_flag)
                {
                    count = comports_main.Length + 2;
                }
                else
                {
                    toolStripStatusLabel1.Text = "No reader identified: Connect reader";
                }
            }

            ComProgress.Visible = false;
            progressBar1.Value = 1;
            AutoComPortSearch_checkBox.Visible = true;
        }

        /// <summary>
        /// Runs on each TimComPort tick. When its Tag matches, it closes the port and reloads the
        /// system port list. If that list changed size or no port is active, it refreshes the combo
        /// box, and with auto search ticked it searches again.
        /// </summary>
        private void TimComPort_Tick(object sender, System.EventArgs e)
        {
            object cc;
            string active_com_port = "";

            active_com_port = serialPort1.PortName;
            if (FirstTimerEvent)
            {
                FirstTimerEvent = false;
            }
            
            cc = "0";                                                   // Looking for comports each second
            // Both sides are typed object, so == compares references, not text.
            if (TimComPort.Tag == cc)
            {

                try
                {
                    // Any port left open between ticks is shut here on each matching tick; the
                    // exchange methods reopen it themselves.
                    serialPort1.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
                    if (serialPort1.IsOpen) serialPort1.Close();


                    NewComPorts.Items.Clear();
                    NewComPorts.Items.AddRange(SerialPort.GetPortNames());

                    // Only the counts are compared, so while a port is active, one port replaced
                    // by another keeps the same count and does not reload the combo box.
                    if ((NewComPorts.Items.Count != ComPort_comboBox.Items.Count) || ActiveComPort == "" || ActiveComPort == null)
                    {
                        Load_NewComPorts_to_ComPort_combobox();
                        if (AutoComPortSearch_checkBox.Checked == true) SearchFor_Reader_ComPort(null, null);
                    }
                }
                catch
                {
                    // The combo box is emptied when any step above throws. A later tick with a
                    // non-empty port list then reloads it, since the counts differ.
                    ComPort_comboBox.Items.Clear();
                }
            }

            if (AutoComPortSearch_checkBox.Checked == true)
            {
                if (ActiveComPort != null)
                {
                    active_com_port = ActiveComPort;
                }
            }
        }

        private void Load_NewComPorts_to_ComPort_combobox()
        {
            ComPort_comboBox.Items.Clear();
            for (int count = 0; count < NewComPorts.Items.Count; count++) ComPort_comboBox.Items.Add(NewComPorts.Items[count]);
        }

        /// <summary>
        /// Probes one port with the reader's version request (83 01 00), which needs no
        /// transponder. A reply that starts with 01 makes the port the active one. A port that
        /// will not open or stays silent gives false, and the active port stays as it was.
        /// </summary>
        private bool ComSearch_Direct(string port)
        {
            // The one-byte buffer starts at 0. A port that throws on open, write or read,
            // including a read that times out after 500 ms, leaves 0 there and counts as no
            // reader.
            byte[] Rx_Buffer = new byte[1];
            string previous_port = ActiveComPort;

            // Set before Set_serialPort1_Port because that method takes the port name from
            // ActiveComPort; the old value is put back below on failure.
            ActiveComPort = port;
            try
            {
                if (serialPort1.IsOpen) serialPort1.Close();
                Set_serialPort1_Port();
                serialPort1.ReadTimeout = 500;
                serialPort1.Open();
                serialPort1.DiscardInBuffer();
                // Byte 1 (03) is the count of bytes between it and the last one, which gives the n
                // + 3 length that Send_Receive_Bin_COM reads. The last byte, 81, is 03 XOR 83 XOR
                // 01 XOR 00, the same check BCC_Calc1 computes. Only the first reply byte is read.
                serialPort1.Write(new byte[] { 0x01, 0x03, 0x83, 0x01, 0x00, 0x81 }, 0, 6);
                serialPort1.Read(Rx_Buffer, 0, 1);
                serialPort1.Close();
            }
            catch
            {
                try { serialPort1.Close(); } catch { }
            }

            if (Rx_Buffer[0] != 0x01)
            {
                ActiveComPort = previous_port;
                return false;
            }
            toolStripStatusLabel1.Text = "Reader found on " + port;
            // Refreshes the OwnComPort list and selects the found port there.
            Create_ComPortList();
            return true;
        }

        /// <summary>
        /// Fills OwnComPort with the system port names, resets ComNum and sets ComMax to their
        /// count. It returns one "port -- device name" line per port, sorted with
        /// AlphanumComparatorFast, or null when there are no ports or any step throws.
        /// </summary>
        private string[] Create_ComPortList()
        {
            int count;
            StringBuilder sbPortAddr = new StringBuilder();
            try
            {
                OwnComPort.Items.Clear();
                OwnComPort.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());

                ComNum = 0;
                ComMax = OwnComPort.Items.Count;

                if (ComMax > 0)
                {
                    oPortsToMap = System.IO.Ports.SerialPort.GetPortNames();
                    System.Collections.Hashtable oFriendlyNameByPortName = BuildPortNameHash(oPortsToMap);

                    string[] oPortNameArray = new string[oPortsToMap.Length];

                    count = 0;
                    foreach (System.Collections.DictionaryEntry oEntry in oFriendlyNameByPortName)
                    {
                        // Hashtable keys are device names and values are port names, so an entry
                        // reads like "COM3 -- USB Serial Port (COM3)". The array is sized by the
                        // port list; if the map holds fewer entries, the remaining slots stay
                        // null.
                        oPortNameArray[count] = (string)oEntry.Value + " -- " + (string)oEntry.Key;
                        count++;
                    }

                    Array.Sort(oPortNameArray, new AlphanumComparatorFast());

                    count = 0;
                    for (; count < oPortsToMap.Length; count++)
                    {
                        sbPortAddr.Append(oPortNameArray[count]);
                        sbPortAddr.Append(Environment.NewLine);
                    }

                    // Keeps the list's selection on the active port when that port is among the
                    // listed ones.
                    if (ActiveComPort != null)
                    {
                        if (OwnComPort.Items.Contains(ActiveComPort)) OwnComPort.SelectedItem = ActiveComPort;
                    }

                    return oPortNameArray;
                }
            }
            catch { }
            return null;
        }
        #endregion

        #region Transmit and Receive Data

        /// <summary>
        /// Each character becomes its code in lowercase hex of at least two digits, so "AB" gives
        /// "4142" and "\n" gives "0a". Codes above 0xFF take more digits, so the output is not
        /// always twice the input length.
        /// </summary>
        public string ConvertToHex(string asciiString)
        {
            string hex = "";
            char c;
            int temp;

            string input = asciiString;
            for (int i = 0; i < input.Length; i++)
            {
                c = input[i];
                temp = Convert.ToInt32(c);
                hex += String.Format("{0:x2}", Convert.ToUInt32(temp.ToString()));
            }
            return hex;
        }

        // Stops anything but characters used in hex string.
        KeyPressEventArgs CheckForHexValue(object sender, KeyPressEventArgs e)
        {
            // Raises the form's own KeyPress handlers first. Then it sets Handled for any key that
            // is not a digit, backspace (8), a-f (97-102) or A-F (65-70), which drops the
            // character when e comes from a text box's KeyPress. Char.IsDigit also accepts digits
            // of other scripts.
            OnKeyPress(e);
            var info = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalseperator = info.NumberDecimalSeparator;
            string groupseperator = info.NumberGroupSeparator;
            string negativeSign = info.NegativeSign;
            string keyInput = e.KeyChar.ToString();


            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK
            }
            else
            {
                if (e.KeyChar == 8)
                {
                }
                else
                {
                    if (e.KeyChar >= 97 && e.KeyChar <= 102)
                    {

                    }
                    else
                    if (e.KeyChar >= 65 && e.KeyChar <= 70)
                    {

                    }
                    else e.Handled = true;
                }
            }
            return e;
        }

        // Stops anything but characters used in hex string, and spaces.
        KeyPressEventArgs CheckForHexValueWithSpace(object sender, KeyPressEventArgs e)
        {
            // Same filter as CheckForHexValue, with the space key (32) also let through.
            OnKeyPress(e);
            var info = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalseperator = info.NumberDecimalSeparator;
            string groupseperator = info.NumberGroupSeparator;
            string negativeSign = info.NegativeSign;
            string keyInput = e.KeyChar.ToString();


            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK
            }
            else
            {
                if (e.KeyChar == 8)
                {
                }
                else
                {
                    if (e.KeyChar == 32)
                    {
                    }
                    else
                    {
                        if (e.KeyChar >= 97 && e.KeyChar <= 102)
                        {

                        }
                        else
                            if (e.KeyChar >= 65 && e.KeyChar <= 70)
                            {

                            }
                            else e.Handled = true;
                    }
                }
            }
            return e;
        }
        
        /// <summary>
        /// Sends one frame given as a hex string and returns the reply as uppercase hex. The reply
        /// is collected by polling until it is complete or Receive_Delay + 1000 ms have passed, and
        /// is then logged with writeRXboxes.
        /// </summary>
        public string Send_Receive_Bin_COM(string Send_Buffer, int BytesToWrite, float Receive_Delay) // Send everything through this
        {
            byte[] Tx_Buffer = new byte[Send_Buffer.Length / 2];

            // Two characters make one byte, so "0103" gives 01 03. An odd-length string makes the
            // last Substring throw and a non-hex pair makes byte.Parse throw; neither is caught
            // here.
            for (int count = 0; count < Send_Buffer.Length; count = count + 2)
            {
                Tx_Buffer[count / 2] = byte.Parse(Send_Buffer.Substring(count, 2), System.Globalization.NumberStyles.HexNumber);
            }

            byte[] Rx_Buffer = new byte[100];
            DateTime qq = new DateTime();
            qq = default(System.DateTime);
            bool err_exit = false;
            int rx = 0;
            int bytes_to_read = 0;
            int bytes_read = 0;

            // Only BytesToWrite bytes of Tx_Buffer are sent. A count above its length makes Write
            // throw, which is handled as a write failure.
            bytes_to_write = BytesToWrite;

            #region Open Port

            try
            {
                // The port is closed before it is configured, because the PortName and
                // ReadBufferSize setters throw on an open port.
                if (serialPort1.IsOpen) serialPort1.Close();
            }
            catch { }

            try
            {
                Set_serialPort1_Port();
                // The read buffer size follows the request length, not the expected reply length.
                serialPort1.ReadBufferSize = BytesToWrite;

                // A failed open skips the write and the read, and the reply built below is then
                // all zeros.
                serialPort1.Open();
            }
            catch { err_exit = true; }
            #endregion

            #region Write data to reader
            try
            {
                // Throws on a port that did not open; the outer catch then marks the exchange
                // failed.
                serialPort1.DiscardInBuffer();
                serialPort1.StopBits = StopBits.One;
                serialPort1.Parity = Parity.None;
                serialPort1.ReadTimeout = 450;
                try
                {
                    serialPort1.Write(Tx_Buffer, 0, BytesToWrite);
                }
                catch
                {
                    MessageBox.Show("Timout during write to COM port!");
                    try
                    {
                        serialPort1.Close();
                        err_exit = true;
                    }
                    catch { MessageBox.Show("COM port close failed!"); }
                }
            }
            catch { err_exit = true; }
            #endregion

            if (!err_exit)
            {
                #region Receive back reply
                // bytes_to_read stays 0 until a first byte of 0x01 arrives, so the loop at first
                // waits for three bytes and afterwards for Rx_Buffer[1] + 3. A reply 01 05 ...
                // stops at 8 bytes. If the first byte is not 0x01, the loop ends at three bytes or
                // at the deadline.
                bytes_read = 0;

                qq = DateTime.Now;
                qq = qq.AddMilliseconds(Receive_Delay + 1000);

                DateTime time;

                do
                {
                    // Each pass reads whatever is waiting into the next free part of Rx_Buffer,
                    // with no pause between passes. A reply past 100 bytes makes Read throw, which
                    // is handled as a read failure: the port is closed and the loop is left.
                    rx = serialPort1.BytesToRead;

                    {
                        if (serialPort1.BytesToRead > 0)
                        {
                            try
                            {
                                serialPort1.Read(Rx_Buffer, bytes_read, rx);
                            }

                            catch
                            {
                                MessageBox.Show("Exception during read from COM port!");
                                try
                                {
                                    serialPort1.Close();
                                }
                                catch { MessageBox.Show("COM port close failed!"); }
                                break;
                            }

                            bytes_read = bytes_read + rx;

                            if (Rx_Buffer[0] == 0x01)
                            {
                                // Checked on each chunk. If only the first byte has arrived, this
                                // is still 0 and is read again on the next chunk.
                                bytes_to_read = Rx_Buffer[1];
                            }
                        }
                    }

                    time = DateTime.Now;

                } while ((time.Ticks <= qq.Ticks) & (bytes_read < bytes_to_read + 3));  // Exit on either end of timer, or when known quantity of bytes recieved

                #endregion
            }
            try
            {
                serialPort1.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The returned hex is Rx_Buffer[1] + 3 bytes long, even on timeout, and at most the
            // buffer. Frame 01 05 ... gives 16 hex characters.
            bytes_to_read = Math.Min(Rx_Buffer[1] + 3, Rx_Buffer.Length);
            StringBuilder ReceivedData = new StringBuilder();
            // After a failed open or write, Rx_Buffer is all zeros, so the result is "000000".
            for (int count = 0; count < bytes_to_read; count++)
            {
                ReceivedData.Append(Rx_Buffer[count].ToString("X2"));
            }

            // Only the reply is logged here; this method does not add the sent frame to the Tx
            // history.
            writeRXboxes(ReceivedData.ToString());

            return ReceivedData.ToString();
        }

        /// <summary>
        /// Sends a frame and collects a run of 10-byte records into a 200-byte buffer, counting
        /// them in the shared uid_count, and returns the whole buffer as 400 hex characters. Unlike
        /// Send_Receive_Bin_COM, a failed open is not flagged; the read loop then sees the port
        /// closed and ends at once, which gives all zeros.
        /// </summary>
        public string Invenory_Receive_Bin_COM(string Send_Buffer, int BytesToWrite, float Receive_Delay) // Send everything through this
        {
            byte[] Tx_Buffer = new byte[Send_Buffer.Length / 2];

            for (int count = 0; count < Send_Buffer.Length; count = count + 2)
            {
                Tx_Buffer[count / 2] = byte.Parse(Send_Buffer.Substring(count, 2), System.Globalization.NumberStyles.HexNumber);
            }

            byte[] Rx_Buffer = new byte[200];

            int start_seconds;
            start_seconds = DateTime.Now.Second;


            bool err_exit = false;
            int rx = 0;
            int bytes_read = 0;

            int count2 = 2;
            bool all_read = false;

            // Reset for each run. It ends as the number of records checked, including the end
            // record.
            uid_count = 0;

            #region Open Port

            try
            {
                if (serialPort1.IsOpen) serialPort1.Close();
            }
            catch { }

            try
            {
                Set_serialPort1_Port();
                serialPort1.ReadBufferSize = BytesToWrite;

                serialPort1.Open();
            }
            catch { }
            #endregion

            #region Write data to reader
            try
            {
                serialPort1.DiscardInBuffer();
                serialPort1.StopBits = StopBits.One;
                serialPort1.Parity = Parity.None;
                try
                {
                    serialPort1.Write(Tx_Buffer, 0, BytesToWrite);
                }
                catch
                {
                    MessageBox.Show("Timout during write to COM port!");
                    try
                    {
                        serialPort1.Close();
                        err_exit = true;
                    }
                    catch { MessageBox.Show("COM Port close failed!"); }
                }
            }
            catch { }
            #endregion

            if (!err_exit)
            {
                #region Receive back reply

                // Only bytes already waiting are read, so this timeout does not bound the loop;
                // the seconds test below does.
                serialPort1.ReadTimeout = 450;

                bytes_read = 0;

                do
                {
                    if (serialPort1.IsOpen)
                    {
                        rx = serialPort1.BytesToRead;

                        if (rx > 0)
                        {
                            try
                            {
                                // Past 200 bytes, Read throws. The handler closes the port without
                                // leaving the loop, and the next pass sees the port closed and
                                // ends the loop. The progress bar steps once per chunk, not once
                                // per record.
                                serialPort1.Read(Rx_Buffer, bytes_read, rx);
                                progressBar3.PerformStep();
                            }

                            catch
                            {
                                MessageBox.Show("Exception during read from COM port!");
                                try
                                {
                                    serialPort1.Close();
                                }
                                catch { MessageBox.Show("COM port close failed!"); }
                            }

                            bytes_read = bytes_read + rx;

                            #region Count how many uids and check for errors

                            // uid_count * 10 points at the start of the next expected record.
                            // count2 tracks the third byte of that same record. Every whole
                            // record read so far is checked, however the chunks split them.
                            while (!all_read && bytes_read >= uid_count * 10 + 10)
                            {
                                if (Rx_Buffer[uid_count * 10] == 0x01)
                                {
                                    // count2 - 2 is the same byte as uid_count * 10, so this adds
                                    // the third-byte test: 0x00 or 0xFF there marks the last
                                    // record. For example, two records with other third bytes
                                    // followed by one with 0x00 end the run at 30 bytes with
                                    // uid_count 3.
                                    if ((Rx_Buffer[count2 - 2] == 0x01) && ((Rx_Buffer[count2] == 0x00) || (Rx_Buffer[count2] == 0xff)))
                                    {
                                        all_read = true;
                                    }

                                    count2 = count2 + 10;
                                    uid_count++;
                                }
                                else
                                {
                                    // A record that does not start with 0x01 ends the run.
                                    all_read = true;
                                }
                            }
                            #endregion
                        }

                        else
                        {
                            // The idle exit applies whether or not records have arrived, so a run
                            // without its end record stops too. The first test is the normal
                            // 10-second limit. The second catches the case where the seconds
                            // counter has wrapped past 59 since start.
                            if (DateTime.Now.Second > (start_seconds + 10)) all_read = true;
                            else
                                if (DateTime.Now.Second < (start_seconds - 10)) all_read = true;
                        }
                    }
                    else all_read = true;

                } while (!all_read);

                #endregion
            }
            try
            {
                serialPort1.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            StringBuilder ReceivedData = new StringBuilder();
            // All 200 bytes go out whatever was read, so unfilled slots appear as 00.
            for (int count = 0; count < 200; count++)
            {
                ReceivedData.Append(Rx_Buffer[count].ToString("X2"));
            }
            for (int count = 0; count < 200; count = count + 20)
            {
                // Logs the buffer as ten 20-character pieces, one 10-byte record each, which fills
                // half of the 20-entry Rx history.
                writeRXboxes(ReceivedData.ToString().Substring(count, 20));
            }

            return ReceivedData.ToString();

        }
        #endregion

        #region Continuous DST80 Commands
        private void TimContDST80_Tick(object sender, System.EventArgs e)
        {
            // Repeats Continuous_DST80_Cmd through USB_Transponder_Communication while tab 0 is
            // shown with chkContinuous ticked, or tab 1 with inv_continuous ticked. Because of the
            // tab test, at most one of the two calls runs per tick.
            if (chkContinuous.Checked == true && tabControl1.SelectedIndex == 0) USB_Transponder_Communication(Continuous_DST80_Cmd);
            if (inv_continuous.Checked == true && tabControl1.SelectedIndex == 1) USB_Transponder_Communication(Continuous_DST80_Cmd);
        }
        #endregion


        #region Form Resize

        private void ApplyWindowSize()
        {
            // When the tab control is visible, the window is sized to 820 x 430 and the tab
            // control to 780 x 430, whichever tab is selected.
            if (tabControl1.Visible)
            {
                this.Size = new System.Drawing.Size(820, 430);
                tabControl1.Width = 780;
                tabControl1.Height = 430;

                if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1 || tabControl1.SelectedIndex == 2 || tabControl1.SelectedIndex == 3)
                {
                }

                else if (tabControl1.SelectedIndex == 4)
                {
                }

            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Active COM Port Locator
        //Create a hashtable of the PortName to the FriendlyName of the port.
        private Hashtable BuildPortNameHash(string[] oPortsToMap)
        {
            // Keys are device names and values are port names. Any exception from the registry
            // walk, such as from a missing key or denied access, switches to the fallback, whose
            // key for COM3 reads "Communications Port(COM3)".
            Hashtable oReturnTable = new Hashtable();
            try
            {
                MineRegistryForPortName(@"SYSTEM\CurrentControlSet\Enum", oReturnTable, oPortsToMap);
                return oReturnTable;

            }
            catch
            {
                // Entries from a walk that failed partway are dropped, so each port is listed once.
                oReturnTable.Clear();
                for (int i = 0; i < oPortsToMap.Length; i++)
                    oReturnTable.Add("Communications Port(" + oPortsToMap[i] + ")", oPortsToMap[i]);
                return oReturnTable;
            }
        }

        private void MineRegistryForPortName(string strStartKey, Hashtable oTargetMap, string[] oPortNamesToMatch)
        {
            // Depth-first walk under strStartKey that adds a device name to port name entry for
            // each wanted port. Once the map holds as many entries as there are ports, every
            // further call returns at once, so the rest of the tree is skipped.
            if (oTargetMap.Count >= oPortNamesToMatch.Length)
                return; //Map completed.

            Microsoft.Win32.RegistryKey oParent = Microsoft.Win32.Registry.LocalMachine;
            // OpenSubKey gives null for a key that cannot be found, and the next call then throws.
            // That exception reaches BuildPortNameHash, which falls back.
            oParent = oParent.OpenSubKey(strStartKey);
            string[] strChildNames = oParent.GetSubKeyNames();
            oParent.Close();

            // A key with a Device Parameters subkey is treated as a device, except the root
            // itself. If its PortName is absent or not wanted, that branch ends without searching
            // below it.
            if (strChildNames.Contains("Device Parameters") && strStartKey != "SYSTEM\\CurrentControlSet\\Enum")
            {
                object oValue = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + strStartKey + @"\Device Parameters", "PortName", null);
                if (oValue == null || !oPortNamesToMatch.Contains(oValue.ToString()))
                    return;

                //At this point, this looks to be a valid port.
                object oNameValue = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + strStartKey, "FriendlyName", null);
                string strFriendlyName = "N/A";
                if (oNameValue != null)
                    strFriendlyName = oNameValue.ToString();

                // The port name is added unless the device name already contains it: "USB Serial
                // Port" becomes "USB Serial Port (COM4)", while "USB Serial Port (COM4)" stays as
                // it is.
                if (!strFriendlyName.Contains(oValue.ToString()))
                    strFriendlyName = string.Format("{0} ({1})", strFriendlyName, oValue);

                // The indexer overwrites, so two devices with the same name keep only the later
                // port, and the count does not grow.
                oTargetMap[strFriendlyName] = oValue;
            }
            else
            {
                //Recursively look for PortName entries.
                foreach (string strChild in strChildNames)
                    MineRegistryForPortName(strStartKey + "\\" + strChild, oTargetMap, oPortNamesToMatch);
            }
        }
        #endregion

        #region COM Port Stuff
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Each handler is removed and added again. Afterwards each is attached whether or
                // not it was before, and one attached once stays attached once. The lasting change
                // is the 1500 ms read timeout.
                serialPort1.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
                TimComPort.Tick -= new EventHandler(this.TimComPort_Tick);
                serialPort1.ReadTimeout = 1500;
                TimComPort.Tick += new EventHandler(this.TimComPort_Tick);
                serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            }
            catch { }
        }

        private void Set_serialPort1_Port()
        {
            // Applies fixed line settings to the port named by ActiveComPort. The PortName setter
            // throws on an open port or on a null or empty name, so callers here close the port
            // first and call this inside a try.
            serialPort1.PortName = ActiveComPort;
            serialPort1.BaudRate = 9600;
            serialPort1.DataBits = 8;
            serialPort1.Parity = Parity.None;
            serialPort1.StopBits = StopBits.One;
            serialPort1.Handshake = Handshake.None;
        }

        private void ComPort_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A pick in the combo box probes that port through ManualComPort.
            ManualComPort();
        }
        #endregion

        private void ManualComPort()
        {
            // Does nothing while auto search is ticked. Otherwise it probes the selected port. A
            // reply sets ActiveComPort and the found message inside ComSearch_Direct; with no
            // reply the port is still made active and marked as a manual connection, so later
            // exchanges use it.
            bool Rx_flag = false;
            if (!AutoComPortSearch_checkBox.Checked)
            {
                toolStripStatusLabel1.Visible = true;
                // Listed ports with none selected count as no port.
                if (ComPort_comboBox.Items.Count > 0 && ComPort_comboBox.SelectedItem != null)
                {
                    Rx_flag = ComSearch_Direct(ComPort_comboBox.SelectedItem.ToString());
                    if (!Rx_flag)
                    {
                        toolStripStatusLabel1.Text = "Manual connection to " + ComPort_comboBox.SelectedItem;
                        ActiveComPort = ComPort_comboBox.SelectedItem.ToString();
                    }
                }
                else
                {
                    toolStripStatusLabel1.Text = "No COM Port available";
                    // With no active port, Set_serialPort1_Port throws inside the exchange
                    // methods' try blocks, so Send_Receive_Bin_COM returns "000000" until a port
                    // is chosen.
                    ActiveComPort = null;
                }
            }
        }
    }
}
