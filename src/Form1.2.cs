/*
 * Identifies the type of transponder behind a hex-string reader reply by checking two-character
 * fields at fixed offsets. For some replies it sends a further command over the serial link to
 * read configuration bytes. It writes a description and colour into both type text boxes, stores
 * configuration and lock state in form fields, and shows or hides the auto-increment control and
 * the subcontractor check box. When active_uid is set, stData itself is decoded instead of sending
 * a new command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microreader_Demo_Software
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each byte of stData is two hex characters; offsets 2, 8 and 30 are tested, so paths that
        /// reach offset 30 throw ArgumentOutOfRangeException for input shorter than 32 characters.
        /// </summary>
        private string CHECK_Transponder_Type(string stData)
        {
            string str = "";
            string receivedData = "";
            // Mask that keeps the low two bits of the configuration nibble, which select the stage
            // name.
            byte num1 = 3;
            byte num2 = 0;

            // && binds tighter than ||, so this is (7E at both offsets) or a status field of "02"
            // or a non-empty active_uid.
            if (stData.Substring(8, 2) == "7E" && stData.Substring(30, 2) == "7E" || stData.Substring(2, 2) == "02" || active_uid != "")
            {
                if (active_uid == "")
                {
                    receivedData = "010380030686";
                    this.writeTXboxes(receivedData);
                    // The reply replaces receivedData, and every decode below reads it at the same
                    // offsets as stData.
                    receivedData = this.Send_Receive_Bin_COM(receivedData, 6, 450f);
                }
                else
                    receivedData = stData;

                // A "02" status in the reply only counts as read-only when the first reply did not
                // already carry it.
                if (receivedData.Substring(2, 2) == "02" && stData.Substring(2, 2) != "02")
                {
                    this.txtTRtype1.Text = this.txtTRtype.Text = "Read Only Transponder-LF";
                    this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                    str = "Read Only Transponder";
                }
                else if (receivedData.Substring(2, 2) == "02" && stData.Substring(2, 2) == "02")
                {
                    this.txtTRtype1.Text = this.txtTRtype.Text = "No Transponder Detected";
                    this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.Red;
                    str = "No Transponder Detected";
                }
                else {
                    this.Config_BYTE1 = receivedData.Substring(8, 2);
                    // Config_BYTE2 becomes the binary digits of the byte at characters 10–11,
                    // left-padded to five; for example "0A" gives 10, then "1010", then "01010".
                    // Values of 32 and up keep their longer length.
                    this.Config_BYTE2 = Convert.ToString(int.Parse(receivedData.Substring(10, 2), System.Globalization.NumberStyles.HexNumber), 2);
                    for (int i = this.Config_BYTE2.Length; i < 5; i++)
                        this.Config_BYTE2 = "0" + this.Config_BYTE2;

                    // Character 11 is the low nibble of that byte. The switch maps A–F to the
                    // nibble value modulo 4, for example D (13) to 1. Lowercase letters pass the
                    // test but match no case, so num2 stays 0.
                    char modeChar = Convert.ToChar(receivedData.Substring(11, 1));
                    if (modeChar >= 'A')
                    {
                        switch (modeChar)
                        {
                            case 'A':
                                num2 = 2;
                                break;
                            case 'B':
                                num2 = 3;
                                break;
                            case 'C':
                                num2 = 0;
                                break;
                            case 'D':
                                num2 = 1;
                                break;
                            case 'E':
                                num2 = 2;
                                break;
                            case 'F':
                                num2 = 3;
                                break;
                        }
                    }
                    else
                        num2 = Convert.ToByte(receivedData.Substring(11, 1));

                    string[] stageNames = { "Application", "FinalTest", "ProbeTest", "SubContractor" };
                    // For example a low nibble of D gives 13 & 3 = 1, so the stage name is
                    // "FinalTest".
                    int stage = num2 & num1;
                    string typeCode = receivedData.Substring(8, 2);
                    string prefix = null;

                    if (typeCode == "01")
                    {
                        prefix = "HDX +(Animal ISO11785-";
                        // Locked_HDX is true only in stage 0, "Application". Type 02 below is
                        // always treated as locked.
                        this.Locked_HDX = stage == 0;
                    }
                    else if (typeCode == "02")
                    {
                        prefix = "HDX +(R/O Industrial Standard -";
                        this.Locked_HDX = true;
                    }
                    else if (typeCode == "03")
                    {
                        prefix = "HDX +(R/O Industrial Special -";
                        this.Locked_HDX = stage == 0;
                    }
                    else if (typeCode == "05")
                    {
                        prefix = "HDX +(ISO14223-";
                        this.Locked_HDX = stage == 0;
                    }
                    else if (typeCode == "06")
                    {
                        // Character 10 is the high nibble. Values above 7 drop their top bit, so A
                        // (10) becomes 2 and selects the R/O Ind text.
                        int hdxType = int.Parse(receivedData.Substring(10, 1), System.Globalization.NumberStyles.HexNumber);
                        if (hdxType > 7)
                            hdxType -= 8;

                        if (hdxType == 0 || hdxType == 1)
                            prefix = "HDX +(ISO18000-2-";
                        else if (hdxType == 2 || hdxType == 3)
                            prefix = "HDX +(ISO18000-2-R/O Ind-";
                        else if (hdxType == 4 || hdxType == 5)
                            prefix = "HDX +(ISO18000-2-TI R/W-";
                        else
                            prefix = "HDX +(ISO18000-2-no resp-";

                        this.Locked_HDX = stage == 0;
                    }

                    // Any type code other than 01, 02, 03, 05 or 06 leaves str empty and the box
                    // text unchanged, though the colour below is still set.
                    if (prefix != null)
                        str = this.txtTRtype1.Text = this.txtTRtype.Text = prefix + stageNames[stage] + ")";

                    this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                }
            }
            else if (stData.Substring(8, 2) == "FE" && stData.Substring(30, 2) == "FE")
            {
                receivedData = "010380030686";
                this.writeTXboxes(receivedData);
                receivedData = this.Send_Receive_Bin_COM(receivedData, 6, 450f);
                // The auto-increment control is shown for FE-marked replies, whatever the
                // follow-up reply says.
                this.Auto_Inc.Visible = true;

                if (receivedData.Substring(8, 2) == "06")
                {
                    this.txtTRtype1.Text = this.txtTRtype.Text = "HDX+(ISO18000-TI-R/W-Application)";
                    this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                    str = "TI-Read/Write Transponder";
                    this.Config_BYTE1 = receivedData.Substring(8, 2);
                    // Unlike the branch above, this binary string is not padded to five digits.
                    this.Config_BYTE2 = Convert.ToString(int.Parse(receivedData.Substring(10, 2), System.Globalization.NumberStyles.HexNumber), 2);
                }
                else
                {
                    this.txtTRtype1.Text = this.txtTRtype.Text = "Read/Write Transponder-LF";
                    this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                    str = "Read/Write Transponder";
                }
            }
            else if (stData.Substring(8, 2) == "7E" && stData.Substring(30, 2) != "7E")
            {
                this.txtTRtype1.Text = this.txtTRtype.Text = "MPT 16/17 Transponder-LF";
                this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                str = "MPT 16/17 Transponder";
            }
            else if (stData.Substring(8, 2) == "EE" && stData.Substring(30, 2) == "EE")
            {
                this.txtTRtype1.Text = this.txtTRtype.Text = "TMS37124 OTP Transponder-LF";
                this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.GreenYellow;
                str = "TMS37124 OTP Transponder";
            }
            else
            {
                this.txtTRtype1.Text = this.txtTRtype.Text = "No Transponder Detected";
                this.txtTRtype1.BackColor = this.txtTRtype.BackColor = Color.Red;
                str = "No Transponder Detected";
            }

            // This matches descriptions ending in "Test)", which are the FinalTest and ProbeTest
            // stages. For example "HDX +(ISO14223-ProbeTest)" shows the subcontractor check box.
            if (str.Length >= 5 && str.Substring(str.Length - 5, 4) == "Test")
                this.chksubcont.Visible = true;
            else
                this.chksubcont.Visible = false;

            return str;
        }
    }
}
