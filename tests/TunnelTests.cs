/*
 * Checks the tunnel service, the heartbeat, the working mode and the WireGuard client config
 * through MainForm's menus, the console and the SDK's day log. Starting is refused until a machine
 * and an interface are picked and the tunnel parameters are set. Start and stop then act on the
 * remote side before the local one. The heartbeat test sends the console to a buffer to count
 * beats while forcing garbage collections, and restores the console in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NetTunnelApp.Tests
{
    public class TunnelTests
    {
        [Fact]
        public void TunnelServiceStartsAndStopsBothSidesOnceATunnelIsConfigured()
        {
            using (MainForm form = TestApp.Start())
            {
                ToolStripMenuItem start = TestApp.Menu(form, "操作(&C)", "隧道服务管理(&V)", "启动服务");
                ToolStripMenuItem stop = TestApp.Menu(form, "操作(&C)", "隧道服务管理(&V)", "停止服务");
                TestApp.Login(form, "alice", "alice123");
                // With no tunnel configured, the remote start fails and the local start is never
                // attempted.
                Assert.Equal(new[] { "RemoteWireGuardControl Error: -1" }, TestApp.Click(start));
                Assert.DoesNotContain("LocalWireGuardControl", TestApp.Log());

                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "云电脑服务器"), "101 (10.10.10.1)");
                TestApp.Pick(TestApp.Menu(form, "设置(&S)", "共享网络"), "lo (127.0.0.1)");
                TestApp.Click(TestApp.Menu(form, "操作(&C)", "设置隧道参数(&N)"));
                // Once parameters are set, start and stop each succeed without any message box.
                Assert.Empty(TestApp.Click(start));
                Assert.Empty(TestApp.Click(stop));
                // A second stop still reaches the remote side, but the local side is already
                // stopped, so that is the failure reported.
                Assert.Equal(new[] { "LocalWireGuardControl Error: -1" }, TestApp.Click(stop));
                // Substring(20) drops the first 20 characters of each log line, and the regex
                // removes the trailing wireguard path, leaving only the action and its parameters
                // to compare.
                string[] service = TestApp.Log().Split('\n').Where(l => l.Contains("WireGuardControl")).Select(l => Regex.Replace(l.Substring(20), " wireguard=.*", "")).ToArray();
                Assert.Equal(new[] {
                    "RemoteWireGuardControl start refused: no tunnel configured",
                    "RemoteWireGuardControl start vmId=101 net=127.0.0.0/8",
                    "LocalWireGuardControl start flag=1",
                    "RemoteWireGuardControl stop vmId=101 net=127.0.0.0/8",
                    "LocalWireGuardControl stop flag=1",
                    "RemoteWireGuardControl stop vmId=101 net=127.0.0.0/8",
                    "LocalWireGuardControl stop refused: local side not running" }, service);
            }
        }

        [Fact]
        public void HeartbeatBeatsOnTheConsoleThroughGarbageCollectionsUntilStopped()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // The synchronized wrapper keeps beats written from the callback's thread from
            // interleaving with other writes to the buffer.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                using (MainForm form = TestApp.Start())
                {
                    Assert.Empty(TestApp.Click(TestApp.Menu(form, "操作(&C)", "心跳服务管理(&H)", "启动心跳服务")));
                    // Collections between beats would free a callback delegate held only by the
                    // native side, so beats that continue through them show the form keeps it
                    // referenced.
                    for (int i = 0; i < 3; i++)
                    {
                        Thread.Sleep(1000);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    Thread.Sleep(1200);
                    ToolStripMenuItem stop = TestApp.Menu(form, "操作(&C)", "心跳服务管理(&H)", "停止心跳服务");
                    Assert.Empty(TestApp.Click(stop));
                    string[] beats = output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    // The test sleeps 3 × 1000 + 1200 = 4200 ms in all, and at about one beat per
                    // second that gives 4 to 6 lines, allowing for timing.
                    Assert.InRange(beats.Length, 4, 6);
                    Assert.All(beats, b => Assert.Matches(@"^heartbeat ok, time: \d{10}$", b));
                    // The last beat carries Unix seconds, which must be at most 2 seconds old,
                    // showing that beats kept coming until stop.
                    long sent = long.Parse(Regex.Match(beats.Last(), @"\d+$").Value);
                    Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - sent, 0, 2);

                    // No new line may appear 1.5 s after stop, and a second stop then reports an
                    // error.
                    Thread.Sleep(1500);
                    Assert.Equal(beats.Length, output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);
                    Assert.Equal(new[] { "Error: -1" }, TestApp.Click(stop));
                }
            }
            finally
            {
                // Restoring in finally sends later output back to the real console even when an
                // assertion fails.
                Console.SetOut(console);
            }
        }

        [Fact]
        public void WorkingModeIsHandedToTheSdk()
        {
            using (MainForm form = TestApp.Start())
            {
                // Each switch writes a log line ending in the mode, in the same form as the
                // start-up line, and the two mode items stay mutually exclusive.
                TestApp.Click(TestApp.Menu(form, "设置(&S)", "工作模式", "服务端"));
                Assert.True(TestApp.Menu(form, "设置(&S)", "工作模式", "服务端").Checked);
                Assert.EndsWith("mode=server", TestApp.Log().TrimEnd());
                TestApp.Click(TestApp.Menu(form, "设置(&S)", "工作模式", "客户端"));
                Assert.False(TestApp.Menu(form, "设置(&S)", "工作模式", "服务端").Checked);
                Assert.EndsWith("mode=client", TestApp.Log().TrimEnd());
            }
        }

        [Fact]
        public void WireGuardClientConfigIsWrittenToTheWorkDirectory()
        {
            using (MainForm form = TestApp.Start())
            {
                // The expected text is fixed, so the file this hook writes into the current work
                // directory does not depend on any login.
                form.test_create_wg_cli_cfg();
                Assert.Equal(
                    "[Interface]\nPrivateKey = <WG_CLIENT_PRIVATE_KEY>\nAddress = 10.10.10.1/32\n\n" +
                    "[Peer]\nPublicKey = 8KEaqtWM5U35SR8S3QJriGHPr0VIqvk8A7BEuOjjp1M=\nAllowedIPs = 10.10.10.0/24, 10.0.4.16/30\nEndpoint = 203.0.113.10:10010\n",
                    File.ReadAllText("wg_cli.conf"));
            }
        }
    }
}
