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
            app.Get<CheckBox>("AutoComPortSearch_checkBox").Checked = false;
            ports.Items.Clear();
            ports.Items.AddRange(new object[] { "/dev/ttyNOREADER", reader.Port });
            ports.SelectedIndex = 0;
            Assert.Equal("Manual connection to /dev/ttyNOREADER", status.Text);
            ports.SelectedIndex = 1;
            Assert.Equal("Reader found on " + reader.Port, status.Text);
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
