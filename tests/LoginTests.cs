/*
 * Drives the login dialog through TestApp and checks what each login changes. A successful login
 * replaces the cloud-machine menu and the list of the user's config files, while a refused one
 * shows an error and keeps the previous state. The tests also check that setting tunnel parameters
 * needs both a machine and an interface, and that the server's refusal is reported.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NetTunnelApp.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LoginFillsTheMachinesAndTheConfigFilesAndAWrongPasswordChangesNothing()
        {
            using (MainForm form = TestApp.Start())
            {
                // Only the .conf file is expected back, so files with other extensions in the
                // user's folder are left out. The stored paths are absolute under the work
                // directory.
                Directory.CreateDirectory("alice");
                File.WriteAllText(Path.Combine("alice", "home.conf"), "");
                File.WriteAllText(Path.Combine("alice", "notes.txt"), "");
                ToolStripMenuItem servers = TestApp.Menu(form, "设置(&S)", "云电脑服务器");

                Assert.Empty(TestApp.Login(form, "alice", "alice123"));
                // Machines appear as id and gateway in bracket form, in the order the account
                // lists them.
                Assert.Equal(new[] { "101 (10.10.10.1)", "102 (10.10.20.1)" }, TestApp.Texts(servers));
                Assert.Equal(new[] { Path.Combine(Directory.GetCurrentDirectory(), "alice", "home.conf") },
                    TestApp.Field<List<FilePath>>(form, "_curFilePaths").Select(f => f.Path));

                // The second account has no folder, so its file list must come back empty instead
                // of keeping the first account's files.
                Assert.Empty(TestApp.Login(form, "bob", "bob456"));
                Assert.Equal(new[] { "201 (10.10.30.1)" }, TestApp.Texts(servers));
                Assert.Empty(TestApp.Field<List<FilePath>>(form, "_curFilePaths"));

                // A refused login shows exactly one message box and leaves the machine menu from
                // the last good login in place.
                Assert.Equal(new[] { "Login Error" }, TestApp.Login(form, "bob", "wrong"));
                Assert.Equal(new[] { "201 (10.10.30.1)" }, TestApp.Texts(servers));
            }
        }

        [Fact]
        public void SetTunnelParamsHandsTheInterfaceNetworkToTheServer()
        {
            using (MainForm form = TestApp.Start())
            {
                TestApp.Login(form, "alice", "alice123");
                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "云电脑服务器"), "102 (10.10.20.1)");
                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "共享网络"), "lo (127.0.0.1)");
                // The loopback interface's address combined with its 8-bit mask gives the network
                // that is shown and then sent to the server.
                Assert.Equal(new[] { "127.0.0.0/8" }, TestApp.Click(TestApp.Menu(form, "操作(&C)", "设置隧道参数(&N)")));
                Assert.Contains("RemoteCtrlSvrCfgUserTunnel user=alice vmId=102 net=127.0.0.0/8", TestApp.Log());
            }
        }

        [Fact]
        public void SetTunnelParamsNeedsAMachineAndAnInterfaceAndReportsARefusal()
        {
            using (MainForm form = TestApp.Start())
            {
                ToolStripMenuItem setParams = TestApp.Menu(form, "操作(&C)", "设置隧道参数(&N)");
                TestApp.Login(form, "alice", "alice123");
                // The checks run in order, machine first and then interface, and neither failed
                // check reaches the server.
                Assert.Equal(new[] { "未选择需要连接的用户虚拟机" }, TestApp.Click(setParams));
                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "云电脑服务器"), "101 (10.10.10.1)");
                Assert.Equal(new[] { "未选择需要共享的本地网络" }, TestApp.Click(setParams));
                Assert.DoesNotContain("RemoteCtrlSvrCfgUserTunnel", TestApp.Log());

                // A failed login ends alice's session, so the server refuses her machine.
                TestApp.Login(form, "alice", "wrong");
                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "共享网络"), "lo (127.0.0.1)");
                // The derived network is shown before the server's refusal, so the two messages
                // arrive in that order.
                Assert.Equal(new[] { "127.0.0.0/8", "SetTunnelConfigure Error: -1" }, TestApp.Click(setParams));
            }
        }
    }
}
