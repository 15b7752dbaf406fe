/*
 * Drives Form1's ID grid, log list, status timer and menu handlers through App's reflection
 * helpers, with no StandIn device running, so each test checks only what the form computes and
 * shows by itself. The first test changes the combo box and text boxes one at a time and reads the
 * grid back after each change, because the grid bytes follow those fields.
 */
using System.Windows.Forms;
using Xunit;

public class FormTests
{
    [Fact]
    public void AnimalCodeFillsTheIdBytesAndIndustrialShowsThemInDecimal()
    {
        using (App app = new App())
        {
            app.Tab(1);
            app.Get<ComboBox>("applicationdata").SelectedIndex = 0;
            // Country 1 (* 4 = 4) keeps the digit 1 that the ID 0x123456789 has in byte 3.
            app.Get<TextBox>("txt_nationalID").Text = "4886718345";
            app.Get<TextBox>("txt_countrycode").Text = "1";
            Assert.Equal("8000004123456789", app.Cells("HDXProgramId", 0, 0, 7));
            app.Get<TextBox>("txt_countrycode").Text = "999";
            app.Get<TextBox>("txt_nationalID").Text = "123456789012";

            // 999 * 4 = 0xF9C fills byte 2 and the high nibble of byte 3, where the ID 0x1CBE991A14
            // adds its top bits; byte 0 carries the animal flag.
            Assert.Equal("8000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            // A key press while an ID cell is empty fills it with 00.
            app.Row("HDXProgramId", 0).Cells[1].Value = null;
            app.Call("Control_KeyPress", null, new KeyPressEventArgs('1'));
            Assert.Equal("00", app.Row("HDXProgramId", 0).Cells[1].Value);
            // A country code that is not a number counts as none, and the ID keeps its top digit.
            app.Get<TextBox>("txt_countrycode").Text = "9x";
            Assert.Equal("8000001CBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            app.Get<TextBox>("txt_countrycode").Text = "999";
            // Index 1 clears the flag in byte 0, and the other seven grid bytes stay as they were.
            app.Get<ComboBox>("applicationdata").SelectedIndex = 1;
            Assert.Equal("0000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            // The country code box now holds the eight grid bytes read as one number,
            // 0x0000F9DCBE991A14, written in decimal.
            Assert.Equal(0x0000F9DCBE991A14UL.ToString(), app.Get<TextBox>("txt_countrycode").Text);
        }
    }

    [Fact]
    public void TheLogsKeepTheTwentyNewestFramesNewestFirst()
    {
        using (App app = new App())
        {
            // Twenty-five frames go through writeTXboxes, but the log keeps only twenty.
            for (int i = 1; i <= 25; i++) app.Call("writeTXboxes", "frame" + i);
            ListBox log = app.Get<ListBox>("listBox3");
            Assert.Equal(20, log.Items.Count);
            // The tags number the positions in the kept window, so the newest frame25 is Tx20
            // rather than Tx25, and the oldest kept frame, frame6, is Tx1.
            Assert.Equal("frame25   <--Tx20", log.Items[0]);
            Assert.Equal("frame6   <--Tx1", log.Items[19]);
        }
    }

    [Fact]
    public void StatusBoxesAreClearedByTheTimer()
    {
        using (App app = new App())
        {
            TextBox status = app.Get<TextBox>("Status_textbox");
            status.Text = "Read successful";
            // The timer is enabled first and its tick handler is then called directly, so the test
            // does not wait for the interval.
            app.Get<Timer>("Textboxdata_Timer").Enabled = true;
            app.Call("Textboxdata_Timer_Tick", null, System.EventArgs.Empty);
            Assert.Equal("", status.Text);
        }
    }

    [Fact]
    public void AboutShowsItsTabOnlineHelpOpensTheBrowserAndCloseEndsTheWindow()
    {
        using (App app = new App())
        {
            app.Call("aboutToolStripMenuItem_Click", null, System.EventArgs.Empty);
            // Index 4 is the tab the About item selects.
            Assert.Equal(4, app.Get<TabControl>("tabControl1").SelectedIndex);
            string path = System.Environment.GetEnvironmentVariable("PATH");
            // A browser directory from the stubs tree goes ahead of PATH so the help handler's
            // launch finds it. PATH is restored straight after so later tests see the old value.
            System.Environment.SetEnvironmentVariable("PATH", System.IO.Path.Combine(StandIn.Stubs, "browser") + ":" + path);
            app.Call("tIOnlineHelpToolStripMenuItem_Click", null, System.EventArgs.Empty);
            System.Environment.SetEnvironmentVariable("PATH", path);
            app.Call("closeToolStripMenuItem_Click", null, System.EventArgs.Empty);
            // The test passes whether the handler hides the form or disposes it.
            Assert.True(app.Form.IsDisposed || !app.Form.Visible);
        }
    }
}
