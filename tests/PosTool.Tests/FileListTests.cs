/*
 * Drives a shown Form1 through its file list. Files go into both the checked list box and the
 * name-to-path dictionary. The tests check that the context menu's delete items keep the two in
 * step, that Download with nothing checked stops before opening the port, and that the language
 * box relabels the controls. Menu clicks go through ToolStripItem.OnMouseDown, as a user click
 * would.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using serial;
using Xunit;
using static PosTool.Tests.FormDriver;

namespace PosTool.Tests
{
    public class FileListTests
    {
        static void ClickMenuItem(Form1 form, string item)
        {
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            // OnMouseDown is not public, so it is reached by reflection; the event args describe a
            // single left click.
            typeof(ToolStripItem).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Get<ToolStripMenuItem>(form, item), new object[] { left });
        }

        [Fact]
        public void DeletesTheRightClickedItemThenAll()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                myCheckedListBox list = Get<myCheckedListBox>(form, "checkedlistboxFileList");
                Dictionary<string, string> dic = Get<Dictionary<string, string>>(form, "dic");
                foreach (string name in new[] { "a.bin", "b.fon", "c.txt" })
                {
                    AddFile(form, "/tmp/" + name);
                }
                ContextMenuStrip menu = Get<ContextMenuStrip>(form, "contextMenuStrip1");
                Rectangle second = list.GetItemRectangle(1);
                // The menu opens over the vertical middle of row 1, whose item is b.fon, and the
                // assertions expect exactly that item to be deleted.
                menu.Show(list, new Point(second.X + 5, second.Y + second.Height / 2));
                ClickMenuItem(form, "DeleteSelItemToolStripMenuItem");
                menu.Close();
                Assert.Equal(new[] { "a.bin", "c.txt" }, list.Items.Cast<string>());
                // Dictionary key order is not defined, so the keys are sorted before comparing.
                Assert.Equal(new[] { "a.bin", "c.txt" }, dic.Keys.OrderBy(k => k));

                ClickMenuItem(form, "DeleteAllItemToolStripMenuItem");
                Assert.Empty(list.Items);
                Assert.Empty(dic);
            }
        }

        [Fact]
        public void DownloadWithNothingCheckedAsksForAFile()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                AddFile(form, "/tmp/a.bin");
                // AddFile adds each item checked, so it is unchecked here to leave nothing
                // selected for Download.
                Get<myCheckedListBox>(form, "checkedlistboxFileList").SetItemChecked(0, false);
                Get<Button>(form, "btnCom").PerformClick();
                Assert.Equal("Please select file", Status(form));
                Assert.False(form.ComDevice.IsOpen);
            }
        }

        [Fact]
        public void LanguageSwitchRelabelsTheForm()
        {
            using (Form1 form = Program.CreateForm())
            {
                form.Show();
                ComboBox language = Get<ComboBox>(form, "drpLanguage");
                // Index 0 gives Chinese text on the button, the tab and the status shown after an
                // empty Download; index 1 restores English, and the window title is the same in
                // both.
                language.SelectedIndex = 0;
                Assert.Equal("开始下载", Get<Button>(form, "btnCom").Text);
                Assert.Equal("通讯设置", Get<TabPage>(form, "tabPage2").Text);
                Get<Button>(form, "btnCom").PerformClick();
                Assert.Equal("请选择1个下载项", Status(form));
                language.SelectedIndex = 1;
                Assert.Equal("Download", Get<Button>(form, "btnCom").Text);
                Assert.Equal("Settings", Get<TabPage>(form, "tabPage2").Text);
                Assert.Equal("POS_Tool 1.0.7", form.Text);
            }
        }
    }
}
