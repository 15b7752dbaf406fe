/*
 * Tests the page read and write on tab 0 for each LF transponder kind that StandIn can play,
 * checking the reader_data rows, the Hdx_readmemory grid, both frame logs and the status box.
 * Writes follow one pattern: read, edit through App.Edit (which passes the first character to
 * Control_KeyPress before setting the cell), write, then read again, so each check sees what the
 * device kept. The last two tests cover key filtering and the continuous read.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Tab 0: reading and writing each LF transponder type.
public class LfTests
{
    [Theory]
    [InlineData("ro", 1, "1122334455667700")]
    [InlineData("rw", 1, "1122334455667700")]
    [InlineData("otp", 1, "1122334455667700")]
    [InlineData("mpt", 17, "1122334455667711")]
    public void ReadFillsAPageARowAndLogsTheFrames(string transponder, int rows, string lastData)
    {
        using (new StandIn(transponder))
        using (App app = new App())
        {
            app.Click("btnReadPage");
            Assert.Equal(rows, app.Get<DataGridView>("reader_data").Rows.Count);
            Assert.Equal(lastData, app.Cells("reader_data", rows - 1, 0, 7));
            Assert.Equal("Read successful", app.Get<TextBox>("Status_textbox").Text);
            // The last line of listBox3 begins with the same request frame that
            // AReplyLongerThanTheBufferIsCutToIt sends directly through Send_Receive_Bin_COM.
            Assert.StartsWith("010688800000320D31", (string)app.Get<ListBox>("listBox3").Items.Cast<object>().Last());
            Assert.NotEmpty(app.Get<ListBox>("listBox4").Items);
            app.Click("btnrefresh");
            Assert.Empty(app.Get<DataGridView>("reader_data").Rows);
        }
    }

    [Fact]
    public void ReadWriteBytesComeBackWithTheReadersCrcOrTheTypedOne()
    {
        using (new StandIn("rw"))
        using (App app = new App())
        {
            app.Click("btnReadPage");
            // Only cell 0 changes, and the CRC box is left as read, so the reread shows CRC cells
            // 8-9 as the device computed them.
            app.Edit("reader_data", 0, 0, "A5");
            app.Click("btnWritePage");
            app.Click("btnReadPage");
            Assert.Equal("A522334455667700", app.Cells("reader_data", 0, 0, 7));
            string crc = app.Cells("reader_data", 0, 8, 9);

            // Clearing cell 11 makes the typed 1234 go out as the CRC. The NotEqual check shows
            // that this value differs from the computed one, so the match cannot be chance.
            app.Row("reader_data", 0).Cells[11].Value = false;
            app.Edit("reader_data", 0, 8, "12");
            app.Edit("reader_data", 0, 9, "34");
            app.Click("btnWritePage");
            app.Click("btnReadPage");
            Assert.Equal("1234", app.Cells("reader_data", 0, 8, 9));
            Assert.NotEqual("1234", crc);
        }
    }

    [Fact]
    public void AutoIncrementPreparesTheNextIdAfterAWrite()
    {
        using (new StandIn("rw"))
        using (App app = new App())
        {
            // After a write, Auto_Inc shows the ID plus one. FF in byte 7 carries into byte 6, so
            // 77 becomes 78 and byte 7 becomes 00, and the changed cell turns orange.
            app.Get<CheckBox>("Auto_Inc").Checked = true;
            app.Click("btnReadPage");
            app.Edit("reader_data", 0, 7, "FF");
            app.Click("btnWritePage");
            Assert.Equal("1122334455667800", app.Cells("reader_data", 0, 0, 7));
            Assert.Equal(Color.Orange, app.Row("reader_data", 0).Cells[6].Style.BackColor);
        }
    }

    [Fact]
    public void MptPagesMarkedByEditingOrAllAreWritten()
    {
        using (new StandIn("mpt"))
        using (App app = new App())
        {
            app.Click("btnReadPage");
            // Editing through Edit marks row 2, so the write sends it, and the reread shows C3
            // kept.
            app.Edit("reader_data", 2, 0, "C3");
            app.Click("btnWritePage");
            app.Click("btnReadPage");
            Assert.Equal("C322334455667703", app.Cells("reader_data", 2, 0, 7));

            app.Click("btnReadPage");
            // Row 16 is set without Edit, so WriteAll is what gets it written.
            app.Row("reader_data", 16).Cells[1].Value = "D4";
            app.Get<CheckBox>("WriteAll").Checked = true;
            app.Click("btnWritePage");
            app.Click("btnReadPage");
            Assert.Equal("11D4334455667711", app.Cells("reader_data", 16, 0, 7));
        }
    }

    [Fact]
    public void ALockedMptPageRefusesTheNextWrite()
    {
        using (new StandIn("mpt"))
        using (App app = new App())
        {
            DataGridView grid = app.Get<DataGridView>("reader_data");
            app.Click("btnReadPage");
            // The lock cell is made current and the MouseClick handler is run, as a click on that
            // checkbox would run it, before the write sends the lock.
            grid.CurrentCell = grid.Rows[4].Cells[12];
            grid.CurrentCell.Value = true;
            app.Call("reader_data_MouseClick", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            app.Click("btnWritePage");
            app.Click("btnReadPage");
            Assert.Equal(true, app.Row("reader_data", 4).Cells[12].Value);

            app.Edit("reader_data", 4, 0, "EE");
            app.Click("btnWritePage");
            // Messages count pages from 1, so row 4 is page 5. The refused cell stays orange, and
            // the reread shows the old bytes.
            Assert.Contains("page 5 Already Locked", app.Messages);
            Assert.Equal(Color.Orange, app.Row("reader_data", 4).Cells[0].Style.BackColor);
            app.Click("btnReadPage");
            Assert.Equal("1122334455667705", app.Cells("reader_data", 4, 0, 7));
        }
    }

    [Fact]
    public void EachMptRowsCrcBoxSetsItsOwnCrcCells()
    {
        using (new StandIn("mpt"))
        using (App app = new App())
        {
            DataGridView grid = app.Get<DataGridView>("reader_data");
            app.Click("btnReadPage");
            // Rows 0 and 16 get opposite CRC flags. After the click handler runs on row 0, row 0's
            // CRC cell opens for typing while row 16's stays read-only.
            grid.Rows[0].Cells[11].Value = true;
            grid.Rows[16].Cells[11].Value = false;
            grid.CurrentCell = grid.Rows[0].Cells[11];
            app.Call("reader_data_MouseClick", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.False(grid.Rows[0].Cells[8].ReadOnly);
            Assert.True(grid.Rows[16].Cells[8].ReadOnly);
        }
    }

    [Fact]
    public void HdxMemoryEditedAndWrittenReadsBack()
    {
        using (new StandIn("hdx05"))
        using (App app = new App())
        {
            app.Click("btnReadPage");
            DataGridView memory = app.Get<DataGridView>("Hdx_readmemory");
            // For hdx05 the memory grid appears with 8 rows, and cells 1-8 hold each row's eight
            // bytes.
            Assert.True(memory.Visible);
            Assert.Equal(8, memory.Rows.Count);
            Assert.Equal("0404040405050505", app.Cells("Hdx_readmemory", 2, 1, 8));

            app.Edit("Hdx_readmemory", 2, 3, "AB");
            // An edited memory cell turns orange before the write. The reread shows AB as the
            // third byte of row 2.
            Assert.Equal(Color.Orange, memory.Rows[2].Cells[3].Style.BackColor);
            app.Click("btnWritePage");
            Assert.Equal("Write successful", app.Get<TextBox>("Status_textbox").Text);
            app.Click("btnReadPage");
            Assert.Equal("0404AB0405050505", app.Cells("Hdx_readmemory", 2, 1, 8));
        }
    }

    [Fact]
    public void GridEntryTakesHexDigitsOnlyInUpperCase()
    {
        using (App app = new App())
        {
            KeyPressEventArgs lower = new KeyPressEventArgs('b'), other = new KeyPressEventArgs('g');
            // A lowercase hex key is raised to uppercase and let through, while a key that is not
            // hex is marked handled, so it is dropped.
            app.Call("Control_KeyPress", null, lower);
            app.Call("Control_KeyPress", null, other);
            Assert.Equal('B', lower.KeyChar);
            Assert.False(lower.Handled);
            Assert.True(other.Handled);
        }
    }

    [Fact]
    public void ContinuousRepeatsTheReadEachTick()
    {
        using (new StandIn("rw"))
        using (App app = new App())
        {
            app.Get<CheckBox>("chkContinuous").Checked = true;
            app.Click("btnReadPage");
            int frames = app.Get<ListBox>("listBox3").Items.Count;
            // Pumping messages for 2.5 s lets the continuous timer fire. More log lines than after
            // the first read show that at least one read was repeated.
            DateTime until = DateTime.Now.AddSeconds(2.5);
            while (DateTime.Now < until) Application.DoEvents();
            Assert.True(app.Get<ListBox>("listBox3").Items.Count > frames);
        }
    }
}
