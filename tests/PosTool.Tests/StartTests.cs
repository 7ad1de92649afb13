/*
 * Checks the defaults of a freshly shown Form1: English title and labels, 115200 baud selected,
 * and a port list that matches SerialPort.GetPortNames in the same order.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using serial;
using Xunit;
using static PosTool.Tests.FormDriver;

namespace PosTool.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsInEnglishAt115200WithThePortsListed()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                Assert.Equal("POS_Tool 1.0.7", form.Text);
                Assert.Equal("Download", Get<Button>(form, "btnCom").Text);
                Assert.Equal("Serial Port", Get<Label>(form, "label1").Text);
                Assert.Equal("115200", Get<ComboBox>(form, "drpBaudRate").SelectedItem);
                Assert.Equal(SerialPort.GetPortNames(), Get<ComboBox>(form, "drpComList").Items.Cast<string>());
            }
        }
    }
}
