/*
 * Tests the HDX ID grid on tab 1 against a StandIn device started for one transponder kind per
 * test, using App's Click, Tab and cell helpers. Most tests read first, then type, write and read
 * again, so the grid, Q radio buttons, frequency box and status box show what the device stored
 * rather than what was typed.
 */
using System.Windows.Forms;
using Xunit;

// Tab 1: HDX ID, frequency, Q, lock, subcontractor configuration and ID auto increment.
public class HdxIdTests
{
    static App Open()
    {
        App app = new App();
        app.Tab(1);
        return app;
    }

    static void TypeId(App app, string id)
    {
        // Puts two hex characters in each cell from column 0. A 16-character string fills cells
        // 0-7 and a 20-character one fills cells 0-9, and integer halving drops an odd last
        // character.
        for (int i = 0; i < id.Length / 2; i++) app.Row("HDXProgramId", 0).Cells[i].Value = id.Substring(2 * i, 2);
    }

    [Fact]
    public void ReadShowsTheIdExtensionQAndFrequency()
    {
        using (new StandIn("hdx01-0b"))
        using (App app = Open())
        {
            app.Click("btnReadId");
            Assert.Equal("00000000000000011201", app.Cells("HDXProgramId", 0, 0, 9));
            Assert.True(app.Get<RadioButton>("highq").Checked);
            Assert.Equal("134200", app.Get<TextBox>("FREQ_text").Text);
            Assert.Equal("Read successful", app.Get<TextBox>("Status_textbox1").Text);
        }
    }

    [Theory]
    [InlineData("hdx06", "HDX +(ISO18000-2-SubContractor)")]
    [InlineData("hdx05", "HDX +(ISO14223-SubContractor)")]
    [InlineData("otp", "TMS37124 OTP Transponder-LF")]
    public void AWrittenIdReadsBack(string transponder, string type)
    {
        using (new StandIn(transponder))
        using (App app = Open())
        {
            app.Click("btnReadId");
            Assert.Equal(type, app.Get<TextBox>("txtTRtype1").Text);
            TypeId(app, "0123456789ABCDEF");
            app.Click("writeid_hdx");
            Assert.Equal("Write successful", app.Get<TextBox>("Status_textbox1").Text);
            // The grid is zeroed before the second read, so the final check depends on the read
            // filling the cells and not on the typed values left behind.
            TypeId(app, "0000000000000000");
            app.Click("btnReadId");
            Assert.Equal("0123456789ABCDEF", app.Cells("HDXProgramId", 0, 0, 7));
        }
    }

    [Fact]
    public void TheTiWriteSendsAllTenBytes()
    {
        using (new StandIn("ti"))
        using (App app = Open())
        {
            // Twenty characters fill all ten cells, so bytes 8-9 are written too, and the page
            // read on tab 0 shows the same ten bytes in reader_data.
            TypeId(app, "00112233445566778899");
            app.Click("writeid_hdx");
            Assert.Equal("Write successful", app.Get<TextBox>("Status_textbox1").Text);
            app.Tab(0);
            app.Click("btnReadPage");
            Assert.Equal("00112233445566778899", app.Cells("reader_data", 0, 0, 9));
        }
    }

    [Fact]
    public void ASetFrequencyReadsBackAndOneOutOfRangeIsRefused()
    {
        using (new StandIn("hdx05"))
        using (App app = Open())
        {
            app.Click("btnReadId");
            // With setfreq checked, the write also sends FREQ_text. The box is cleared before
            // read_freq so that the check sees the read value.
            app.Get<CheckBox>("setfreq").Checked = true;
            app.Get<TextBox>("FREQ_text").Text = "131500";
            app.Click("writeid_hdx");
            app.Get<TextBox>("FREQ_text").Text = "";
            app.Click("read_freq");
            Assert.Equal("131500", app.Get<TextBox>("FREQ_text").Text);

            // 99000 is refused with a message, and the read afterwards shows that the earlier
            // 131500 was kept.
            app.Get<TextBox>("FREQ_text").Text = "99000";
            app.Click("writeid_hdx");
            Assert.Contains("Unable to set the frequency", app.Messages);
            app.Click("read_freq");
            Assert.Equal("131500", app.Get<TextBox>("FREQ_text").Text);
        }
    }

    [Fact]
    public void ALockedTransponderRefusesTheNextIdWrite()
    {
        using (new StandIn("hdx05"))
        using (App app = Open())
        {
            app.Click("btnReadId");
            TypeId(app, "1111111111111111");
            app.Get<CheckBox>("setfreq").Checked = true;
            app.Get<TextBox>("FREQ_text").Text = "134000";
            app.Get<RadioButton>("lowq").Checked = true;
            // Cell 12 is the lock flag. One write sets the ID, frequency, low Q and the lock, and
            // the read after it reports the Application type with the flag still set.
            app.Row("HDXProgramId", 0).Cells[12].Value = true;
            app.Click("writeid_hdx");
            app.Click("btnReadId");
            Assert.Equal("HDX +(ISO14223-Application)", app.Get<TextBox>("txtTRtype1").Text);
            Assert.Equal(true, app.Row("HDXProgramId", 0).Cells[12].Value);

            TypeId(app, "2222222222222222");
            app.Click("writeid_hdx");
            // The refused write leaves cells 8-9 at 1201, and the next read shows that the first
            // ID and low Q are unchanged.
            Assert.Contains("ID already locked", app.Messages);
            Assert.Equal("1201", app.Cells("HDXProgramId", 0, 8, 9));
            app.Click("btnReadId");
            Assert.Equal("1111111111111111", app.Cells("HDXProgramId", 0, 0, 7));
            Assert.True(app.Get<RadioButton>("lowq").Checked);
        }
    }

    [Fact]
    public void TheSubcontractorConfigurationLeavesTheTestStage()
    {
        using (new StandIn("hdx05-09"))
        using (App app = Open())
        {
            app.Click("btnReadId");
            Assert.True(app.Get<CheckBox>("chksubcont").Visible);
            // The subcontractor box is visible after reading this transponder. Writing with it
            // checked changes the type that Transpondertype1 reports.
            app.Get<CheckBox>("chksubcont").Checked = true;
            app.Click("writeid_hdx");
            app.Click("Transpondertype1");
            Assert.Equal("HDX +(ISO14223-SubContractor)", app.Get<TextBox>("txtTRtype1").Text);
        }
    }

    [Fact]
    public void AutoIncrementIdPreparesTheNextId()
    {
        using (new StandIn("hdx05"))
        using (App app = Open())
        {
            app.Click("btnReadId");
            app.Get<CheckBox>("autoincid").Checked = true;
            TypeId(app, "00000000000000FF");
            app.Click("writeid_hdx");
            // 00FF plus one carries into the next byte, so after the write the grid holds 0100,
            // ready for the next ID.
            Assert.Equal("0000000000000100", app.Cells("HDXProgramId", 0, 0, 7));
        }
    }
}
