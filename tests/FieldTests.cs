using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Tab 2 inventory, tab 3 PaLFI and the ID sheet of tab 1.
public class FieldTests
{
    [Fact]
    public void InventoryListsTheUidsAndTheChosenOneAddressesTheNextRead()
    {
        using (new StandIn("hdx05", "hdx06"))
        using (App app = new App())
        {
            app.Tab(2);
            // The records come in one chunk; the run ends at its end record, not at the idle time.
            DateTime start = DateTime.Now;
            app.Click("btnInventory");
            Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(5));
            ListBox uids = app.Get<ListBox>("listBox7");
            // HDX+ transponders get UIDs E0 07 00 00 00 n, with n counting them in argument order,
            // so hdx05 is ...01 and hdx06 is ...02.
            Assert.Equal(new[] { "E00700000001", "E00700000002" }, uids.Items.Cast<string>());
            Assert.Equal("2 Transponder(s) found", app.Get<TextBox>("inventory_status").Text);

            uids.SelectedIndex = 1;
            app.Tab(0);
            app.Click("btnReadPage");
            Assert.Equal("HDX +(ISO18000-2-SubContractor)", app.Get<TextBox>("txtTRtype").Text);
            Assert.Equal("0000000200000000", app.Cells("Hdx_readmemory", 7, 1, 8));
        }
    }

    [Fact]
    public void AnInventoryWithoutItsEndRecordStopsAtTheIdleTime()
    {
        // The script discards the 6-byte inventory frame 01 03 80 03 01 BCC and prints one record:
        // 01, count 07, status 01, E0 and 07 00 00 00 09, BCC E8 (07^01^E0^07^09). No end record
        // follows, so the run can only stop when the reader goes quiet.
        using (StandIn.Script("head -c 6 >/dev/null; printf '\\001\\007\\001\\340\\007\\000\\000\\000\\011\\350'"))
        using (App app = new App())
        {
            app.Tab(2);
            app.Click("btnInventory");
            Assert.Equal(new[] { "E00700000009" }, app.Get<ListBox>("listBox7").Items.Cast<string>());
        }
    }

    [Fact]
    public void AChosenUidThatNoLongerAnswersRunsTheCommandWithoutIt()
    {
        App app;
        using (new StandIn("hdx05", "hdx06"))
        {
            app = new App();
            app.Tab(2);
            app.Click("btnInventory");
            app.Get<ListBox>("listBox7").SelectedIndex = 1;
        }
        // The App outlives the first StandIn, so the UID chosen from the HDX+ field stays selected
        // while only an R/W transponder remains, which cannot match that address.
        using (new StandIn("rw"))
        using (app)
        {
            app.Tab(0);
            app.Click("btnReadPage");
            // The R/W page 0 holds the CRC bytes, then 11 22 33 44 55 66 77 and its page number
            // 00; the grid shows the 8 data bytes.
            Assert.Equal("1122334455667700", app.Cells("reader_data", 0, 0, 7));
            Assert.Equal("Read successful", app.Get<TextBox>("Status_textbox").Text);
        }
    }

    static App OpenPalfi(string page)
    {
        App app = new App();
        app.Tab(3);
        app.Get<ComboBox>("page_num").SelectedItem = page;
        return app;
    }

    [Fact]
    public void PalfiPagesWrittenReadBackAndALockedOneRefusesAWrite()
    {
        using (new StandIn("palfi"))
        {
            using (App app = OpenPalfi("5"))
            {
                app.Click("btnPalfiRead");
                Assert.Equal("Read successful", app.Get<TextBox>("palfi_status").Text);
                for (int i = 0; i < 5; i++) app.Row("palfi_grid", 0).Cells[i].Value = "A" + i;
                app.Click("btnPalfiWrite");
                app.Click("btnPalfiRead");
                // A write stores 5 bytes in pages 3 to 8, so the sixth byte keeps its initial 00.
                Assert.Equal("A0A1A2A3A400", app.Cells("palfi_grid", 0, 0, 5));

                app.Click("btnLockPage");
                Assert.Equal("lock successful", app.Get<TextBox>("palfi_status").Text);
                app.Row("palfi_grid", 0).Cells[0].Value = "FF";
                app.Click("btnPalfiWrite");
                Assert.Equal("Page is locked", app.Get<TextBox>("palfi_status").Text);
                app.Click("btnPalfiRead");
                Assert.Equal("A0A1A2A3A400", app.Cells("palfi_grid", 0, 0, 5));
                Assert.Equal(true, app.Row("palfi_grid", 0).Cells[7].Value);
            }
            using (App app = OpenPalfi("1"))
            {
                app.Click("btnPalfiRead");
                // Pages 1 and 2 keep one byte, in the last place, so only the sixth cell carries
                // the value.
                app.Row("palfi_grid", 0).Cells[5].Value = "5C";
                app.Click("btnPalfiWrite");
                Assert.Equal("write successful", app.Get<TextBox>("palfi_status").Text);
                app.Click("btnPalfiRead");
                Assert.Equal("5C", app.Row("palfi_grid", 0).Cells[5].Value);
            }
        }
    }

    [Theory]
    [InlineData("palfi-00", "Battery Low")]
    [InlineData("palfi-02", "Battery Medium")]
    [InlineData("palfi-03", "Battery Full")]
    [InlineData("none", "PaLFI Not Found")]
    public void BatteryShowsTheLevel(string transponder, string shown)
    {
        using (new StandIn(transponder))
        using (App app = OpenPalfi("Page"))
        {
            app.Click("btnBattery");
            Assert.Equal(shown, app.Get<TextBox>("battery_info").Text);
        }
    }

    [Fact]
    public void TheIdSheetFeedsTheAutoIncrementRowByRow()
    {
        using (new StandIn("hdx05"))
        using (App app = new App())
        {
            app.Tab(1);
            app.Call("Load_Xls_ID", System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ids.xlsx"));
            Assert.Equal("load success", app.Get<TextBox>("xlstatus").Text);
            Assert.Equal(3, app.Get<DataGridView>("Xls_ID").Rows.Count);
            Assert.Equal("8000F9DCBE991A15", app.Cells("Xls_ID", 1, 0, 7));

            app.Click("btnReadId");
            app.Get<CheckBox>("autoincid").Checked = true;
            app.Click("writeid_hdx");
            Assert.Equal("8000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            app.Click("writeid_hdx");
            Assert.Equal("8000F9DCBE991A15", app.Cells("HDXProgramId", 0, 0, 7));
            app.Click("btnReadId");
            Assert.Equal("8000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
        }
    }

    [Fact]
    public void AFileThatIsNotAWorkbookSaysWhatWentWrong()
    {
        using (App app = new App())
        {
            // GetTempFileName leaves an empty file, which holds no workbook to read.
            string sheet = System.IO.Path.GetTempFileName();
            app.Call("Load_Xls_ID", sheet);
            Assert.NotEqual("load success", app.Get<TextBox>("xlstatus").Text);
            Assert.Empty(app.Get<DataGridView>("Xls_ID").Rows);
        }
    }
}
