using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetTunnelApp.Tests
{
    /// <summary>
    /// Starts MainForm as Program does, in a work directory of its own that holds the accounts of
    /// the tunnel server's stand-in, and drives its menus and dialogs.
    /// </summary>
    static class TestApp
    {
        public static MainForm Start()
        {
            string dir = Path.Combine(Path.GetTempPath(), "nettunnel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "tunnel-server.txt"),
                "# test accounts\n" +
                "alice alice123 ctrl-1 tunnel-1 10.10.10.2/32 101=10.10.10.1 102=10.10.20.1\n" +
                "bob bob456 ctrl-2 tunnel-2 10.10.30.2/32 201=10.10.30.1\n");
            Environment.CurrentDirectory = dir;
            return new MainForm();
        }

        public static string Log()
        {
            return File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "tunnelsdk_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }

        public static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>The main menu's item at the path of texts, e.g. "操作(&C)", "获取网络接口(&I)".</summary>
        public static ToolStripMenuItem Menu(MainForm form, params string[] path)
        {
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }

        public static string[] Texts(ToolStripMenuItem menu)
        {
            return menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Clicks the item and returns the texts of the message boxes it showed, each closed as it
        /// appears. The first other dialog it opens is handed to fill.
        /// </summary>
        public static List<string> Click(ToolStripItem item, Action<Form> fill = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                        open.Close();
                    }
                    else if (fill != null && !(open is MainForm))
                    {
                        // Posted, so that this tick returns and the timer goes on closing message boxes.
                        open.BeginInvoke(fill, open);
                        fill = null;
                    }
                }
            };
            timer.Start();
            item.PerformClick();
            timer.Dispose();
            return shown;
        }

        /// <summary>Runs the window messages until the condition holds, three seconds at most.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(3);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public static List<string> Login(MainForm form, string user, string password)
        {
            return Click(Menu(form, "文件(&F)", "登录(&L)"), login => {
                login.Controls["txtUserName"].Text = user;
                login.Controls["txtPassword"].Text = password;
                ((Button)login.Controls["btnLogin"]).PerformClick();
            });
        }

        public static List<string> Pick(ToolStripMenuItem menu, string text)
        {
            return Click(menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text));
        }
    }
}
