/*
 * Checks how Form1 finds and talks to the reader port: the status label and port lists at load and
 * on a manual choice, the messages when the device is gone, the length cap on a long reply, and
 * the type text that Transpotype shows. Each test starts its StandIn device, whose Port is the
 * pseudo-terminal link, before creating App, because the status label is already set once the form
 * has been shown.
 */
using System.Windows.Forms;
using Xunit;

public class ReaderTests
{
    [Fact]
    public void LoadNamesTheStandInsPortOnlyWhileItRuns()
    {
        string port;
        using (StandIn reader = new StandIn("mpt"))
        using (App app = new App())
        {
            port = reader.Port;
            Assert.Equal("Reader found on " + port, app.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);
            Assert.Equal(port, app.Get<ComboBox>("OwnComPort").SelectedItem);
        }
        // Once the device is disposed its link is gone, so a new form must not report that port.
        using (App app = new App())
        {
            Assert.DoesNotContain(port, app.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);
        }
    }

    [Fact]
    public void WithoutAutoSearchChoosingAPortConnectsByHand()
    {
        using (StandIn reader = new StandIn("mpt"))
        using (App app = new App())
        {
            ToolStripStatusLabel status = app.Get<ToolStripStatusLabel>("toolStripStatusLabel1");
            ComboBox ports = app.Get<ComboBox>("ComPort_comboBox");
            // With auto search off, choosing a port connects directly. A path with no device
            // reports a manual connection, the device's port reports the reader, and index -1
            // reports that no port is available.
            app.Get<CheckBox>("AutoComPortSearch_checkBox").Checked = false;
            ports.Items.Clear();
            ports.Items.AddRange(new object[] { "/dev/ttyNOREADER", reader.Port });
            ports.SelectedIndex = 0;
            Assert.Equal("Manual connection to /dev/ttyNOREADER", status.Text);
            ports.SelectedIndex = 1;
            Assert.Equal("Reader found on " + reader.Port, status.Text);
            ports.SelectedIndex = -1;
            Assert.Equal("No COM Port available", status.Text);
        }
    }

    [Fact]
    public void AReaderThatIsGoneIsAskedForAndTheCommandSaysWhyItStopped()
    {
        App app;
        // The form is created while the device runs, and the device is disposed before the read,
        // so the read finds no reader.
        using (new StandIn("rw")) app = new App();
        using (app)
        {
            app.Click("btnReadPage");
            // The empty reply is too short for the type check.
            string tooShort = "";
            // The expected second message is whatever .NET says for Substring(8, 2) on a
            // six-character string. It is taken at run time so the test does not depend on the
            // wording.
            try { "000000".Substring(8, 2); } catch (System.ArgumentOutOfRangeException e) { tooShort = e.Message; }
            Assert.Equal(" Please connect the Microreader\n" + tooShort + "\n", app.Messages);
        }
    }

    [Fact]
    public void AReplyLongerThanTheBufferIsCutToIt()
    {
        // The script reads the 9 request bytes, which is the 18 hex characters of the frame, and
        // then answers with 4 bytes.
        using (StandIn.Script("head -c 9 >/dev/null; printf '\\001\\377\\000\\000'"))
        using (App app = new App())
        {
            Assert.Equal(200, ((string)app.Call("Send_Receive_Bin_COM", "010688800000320D31", 9, 450f)).Length);
        }
    }

    [Theory]
    [InlineData("ro", "Read Only Transponder-LF")]
    [InlineData("rw", "Read/Write Transponder-LF")]
    [InlineData("mpt", "MPT 16/17 Transponder-LF")]
    [InlineData("otp", "TMS37124 OTP Transponder-LF")]
    [InlineData("hdx05-09", "HDX +(ISO14223-FinalTest)")]
    [InlineData("ti", "HDX+(ISO18000-TI-R/W-Application)")]
    [InlineData("none", "No Transponder Detected")]
    public void IdentifyShowsTheTypeInTheField(string transponder, string shown)
    {
        using (new StandIn(transponder))
        using (App app = new App())
        {
            app.Click("Transpotype");
            Assert.Equal(shown, app.Get<TextBox>("txtTRtype").Text);
        }
    }
}
