/*
 * Checks what starting MainForm sets up and how its interface menus behave. The SDK is initialised
 * in client mode with the current work directory, and the settings menu and the tray menu list the
 * same interfaces. Refreshing rebuilds both menus instead of appending to them, and clicking an
 * item becomes the shared static selection. The WireGuard path chosen in a file dialog reaches the
 * SDK, and minimising hides the window behind the tray icon, which can restore it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NetTunnelApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartWritesTheDayLogAndFillsBothInterfaceMenus()
        {
            using (MainForm form = TestApp.Start())
            {
                string log = TestApp.Log();
                // The work directory is the temporary folder that TestApp.Start made current, so
                // this line shows the SDK received the process's current directory.
                Assert.Contains("TunnelSDKInitEnv workdir=" + Environment.CurrentDirectory + " server=http://tunnel-server.example:9276 mode=client", log);
                string[] shareNet = TestApp.Texts(TestApp.Menu(form, "设置(&S)", "共享网络"));
                Assert.Contains("lo (127.0.0.1)", shareNet);
                // The tray menu is read through reflection because it is a private field of the
                // form.
                Assert.Equal(shareNet, TestApp.Texts(TestApp.Field<ToolStripMenuItem>(form, "trapMenuSysInterface")));
            }
        }

        [Fact]
        public void RefreshRebuildsBothInterfaceMenusWithoutDuplicates()
        {
            using (MainForm form = TestApp.Start())
            {
                string[] before = TestApp.Texts(TestApp.Menu(form, "设置(&S)", "共享网络"));
                // Two refreshes in a row would double or triple the items if the menus were
                // appended to rather than cleared first.
                TestApp.Click(TestApp.Menu(form, "操作(&C)", "获取网络接口(&I)"));
                TestApp.Click(TestApp.Menu(form, "操作(&C)", "获取网络接口(&I)"));
                Assert.Equal(before, TestApp.Texts(TestApp.Menu(form, "设置(&S)", "共享网络")));
                Assert.Equal(before, TestApp.Texts(TestApp.Field<ToolStripMenuItem>(form, "trapMenuSysInterface")));
            }
        }

        [Fact]
        public void PickingAnInterfaceMakesItTheSelection()
        {
            using (MainForm form = TestApp.Start())
            {
                // Before any click, the selection is the unselected entry that was set when the
                // menus were built.
                Assert.Equal("", NetCardMenuItems.GetSelectItemData().Value.UUID);
                ToolStripMenuItem shareNet = TestApp.Menu(form, "设置(&S)", "共享网络");
                TestApp.Pick(shareNet, "lo (127.0.0.1)");
                NetCard picked = NetCardMenuItems.GetSelectItemData().Value;
                Assert.Equal("lo", picked.Name);
                Assert.Equal("127.0.0.1", picked.IpAddr);
                Assert.Equal("255.0.0.0", picked.NetMask);
                Assert.NotEqual("", picked.UUID);
                // A click unchecks every item built in the same batch before checking its own, so
                // exactly one item stays checked.
                Assert.Equal(new[] { "lo (127.0.0.1)" }, shareNet.DropDownItems.Cast<ToolStripMenuItem>().Where(i => i.Checked).Select(i => i.Text));
            }
        }

        [Fact]
        public void TheWireGuardFilePickedInTheDialogGoesToTheSdk()
        {
            using (MainForm form = TestApp.Start())
            {
                string wireguard = Path.Combine(Environment.CurrentDirectory, "wireguard.exe");
                File.WriteAllText(wireguard, "");
                TestApp.Click(TestApp.Menu(form, "设置(&S)", "VPN", "安装路径"), dialog => {
                    // The file name box is the one that shows the dialog's preset FileName.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "wireguard").Text = wireguard;
                    // Clicking Open closes the dialog with the typed path, which then appears in
                    // the SDK log followed by a newline.
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
                Assert.Contains("SetWireguardPath path=" + wireguard + "\n", TestApp.Log());
            }
        }

        [Fact]
        public void MinimizingGoesToTheTrayAndTheTrayMenuBringsTheWindowBack()
        {
            using (MainForm form = TestApp.Start())
            {
                NotifyIcon tray = TestApp.Field<NotifyIcon>(form, "notifyIconMain");
                form.Show();
                // DoEvents lets the window finish showing before its state changes, so the
                // minimise is handled on a visible form.
                Application.DoEvents();
                form.WindowState = FormWindowState.Minimized;
                // Hiding happens through window messages, so the test pumps them until the form is
                // hidden or three seconds have passed.
                TestApp.WaitFor(() => !form.Visible);
                Assert.False(form.Visible);
                Assert.True(tray.Visible);
                // The tray's context menu has to bring back both visibility and the normal window
                // state, which the wait below checks together.
                TestApp.Click(tray.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "显示主界面"));
                TestApp.WaitFor(() => form.Visible && form.WindowState == FormWindowState.Normal);
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
            }
        }
    }
}
