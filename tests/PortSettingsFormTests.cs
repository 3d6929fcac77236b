/*
 * Drives PortSettingsForm with fixed port names in place of the machine's. It checks that 設定 fills
 * 通信情報CL and stores the port and speed under Software\DalbeRia of the current user. It also checks
 * that 設定 with no port chosen changes nothing.
 */
using System.Windows.Forms;
using DalbeRia;
using JalraLin;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class PortSettingsFormTests
    {
        /// <summary>
        /// The speed list starts with 460800 and then 115200, so speed index 0 and 1 map to these
        /// values.
        /// </summary>
        [Theory]
        [InlineData(0, 460800)]
        [InlineData(1, 115200)]
        public void 設定StoresAndSavesPortAndSpeed(int speedIndex, int speed)
        {
            using (new Ui())
            {
                通信情報CL comset = new 通信情報CL();
                PortSettingsForm form = new PortSettingsForm(new[] { "COM1", "COM2" }, comset, new 通信条件読取保存CL());
                form.Show();
                Ui.Get<ComboBox>(form, "通信ﾎﾟｰﾄCB").SelectedIndex = 1;
                Ui.Get<ComboBox>(form, "通信ｽﾋﾟｰﾄﾞCB").SelectedIndex = speedIndex;
                Ui.Click(form, "設定Btn");

                // A successful 設定 closes the form, and a form shown modelessly is disposed when it
                // closes.
                Assert.True(form.IsDisposed);
                Assert.Equal("COM2", comset.通信ﾎﾟｰﾄ);
                Assert.Equal(speed, comset.通信ｽﾋﾟｰﾄﾞ);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\DalbeRia"))
                {
                    Assert.Equal("COM2", key.GetValue("通信ﾎﾟｰﾄ"));
                    // The speed is stored as a number, not text, so GetValue returns an int equal
                    // to speed.
                    Assert.Equal(speed, key.GetValue("通信ｽﾋﾟｰﾄﾞ"));
                }
            }
        }

        [Fact]
        public void 設定WithNoPortDoesNothing()
        {
            using (new Ui())
            {
                通信情報CL comset = new 通信情報CL();
                PortSettingsForm form = new PortSettingsForm(new[] { "COM1" }, comset, new 通信条件読取保存CL());
                form.Show();
                Ui.Click(form, "設定Btn");

                // Without a selected port the form stays open and comset keeps its starting
                // values.
                Assert.True(form.Visible);
                Assert.Null(comset.通信ﾎﾟｰﾄ);
                Assert.Equal(0, comset.通信ｽﾋﾟｰﾄﾞ);
            }
        }
    }
}
