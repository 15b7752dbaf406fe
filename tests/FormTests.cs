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
            app.Get<TextBox>("txt_countrycode").Text = "999";
            app.Get<TextBox>("txt_nationalID").Text = "123456789012";

            // 999 * 4 = 0xF9C fills byte 2 and the high nibble of byte 3, where the ID 0x1CBE991A14
            // adds its top bits; byte 0 carries the animal flag.
            Assert.Equal("8000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            app.Get<ComboBox>("applicationdata").SelectedIndex = 1;
            Assert.Equal("0000F9DCBE991A14", app.Cells("HDXProgramId", 0, 0, 7));
            Assert.Equal(0x0000F9DCBE991A14UL.ToString(), app.Get<TextBox>("txt_countrycode").Text);
        }
    }
}
