/*
 * Calls Form1's public SerialDealBuf and SerialOpen directly on a shown form, with no serial port
 * involved. The tests check return codes, the status label and the EraseExFlash_OK flag.
 */
using System.Windows.Forms;
using serial;
using Xunit;
using static PosTool.Tests.FormDriver;

namespace PosTool.Tests
{
    public class RuleTests
    {
        [Fact]
        public void SerialDealBufRoutesFramesAndDropsTheRest()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                // A lone 0x06 gives -2 and the two short buffers give -1; only the longer buffers
                // below return 0 and change the status.
                Assert.Equal(-2, form.SerialDealBuf(new byte[] { 0x06 }, 1));
                Assert.Equal(-1, form.SerialDealBuf(new byte[] { 0xe3, 0x00, 0x02, 0x01, 0x64 }, 5));
                Assert.Equal(-1, form.SerialDealBuf(new byte[] { 0x02, 0xe5, 0x00, 0x00 }, 4));

                byte[] ackThenErase = { 0x06, 0x02, 0xe3, 0x00, 0x02, 0x01, 0x64 };
                Assert.Equal(0, form.SerialDealBuf(ackThenErase, ackThenErase.Length));
                Assert.Equal("Erase ExtFlash....100%", Status(form));
                Assert.True(Get<bool>(form, "EraseExFlash_OK"));

                byte[] snAccepted = { 0x02, 0xe9, 0x00, 0x01, 0x00 };
                Assert.Equal(0, form.SerialDealBuf(snAccepted, snAccepted.Length));
                Assert.Equal("Update SN Success", Status(form));
            }
        }

        [Fact]
        public void SerialOpenWithNoPortSaysSo()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                // With the port list emptied, SerialOpen returns -1 and the port stays closed.
                Get<ComboBox>(form, "drpComList").Items.Clear();
                Assert.Equal(-1, form.SerialOpen());
                Assert.Equal("[COM is NULL]", Status(form));
                Assert.False(form.ComDevice.IsOpen);
            }
        }
    }
}
