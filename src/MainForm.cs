/*
 * Main window that drives a native tunnel SDK (NetTunnelLib) from menu commands. The constructor
 * sets up SDK logging and the environment, reads the network cards into _curNetCard and fills the
 * share-network submenus of the main and tray menus from that list. Logging in copies the user's
 * configuration and virtual machine list into _userConfig and rebuilds the server submenu. The
 * tunnel-parameter command then reads whatever card and machine are selected in those submenus,
 * and the service commands switch the remote side before the local one. Arrays returned by the SDK
 * are walked by pointer offset and released with Marshal.FreeCoTaskMem.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Net;

namespace NetTunnelApp
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            // The file name embeds the current date as yyyyMMdd, so each calendar day gets its own
            // log and restarts on the same day reuse it.
            string logfile = System.Environment.CurrentDirectory + "\\tunnelsdk_" + String.Format("{0:yyyyMMdd}", DateTime.Now) + ".log";
            NetTunnelLib.InitTunnelSDKLog(logfile, LogLevel.LOG_DEBUG);
            // The server-mode flag carries the designer default here. The mode menu handlers hand
            // each newly checked mode to the SDK the same way.
            NetTunnelLib.TunnelSDKInitEnv(System.Environment.CurrentDirectory, "http://tunnel-server.example:9276", menuSetModeServer.Checked);

            // Must run before the builders, because they are handed _curNetCard and the list is
            // empty until this call fills it.
            GetCurrentNetCard();
            // The main menu and the tray menu each take items from their own builder; a WinForms
            // ToolStripItem added to a second drop-down is moved out of the first.
            NetCardMenuItems menuItemBuilder = new NetCardMenuItems(_curNetCard);
            NetCardMenuItems trayMenuItemBuilder = new NetCardMenuItems(_curNetCard);
            foreach (ToolStripMenuItem item in menuItemBuilder.GetMenuItems())
            {
                menuSetModeShareNet.DropDownItems.Add(item);
            }
            foreach (ToolStripMenuItem item in trayMenuItemBuilder.GetMenuItems())
            {
                trapMenuSysInterface.DropDownItems.Add(item);
            }
        }
        /// <summary>
        /// Rebuilds _curFilePaths from the SDK's per-user file list. The list is cleared first so a
        /// second login replaces entries instead of appending, and count alone bounds the loop,
        /// since result is not checked.
        /// </summary>
        public void GetCurrentWgCfgs(string username)
        {
            IntPtr pStruct = new IntPtr();
            int count = 0;
            _curFilePaths.Clear();
            int result = NetTunnelLib.GetUserConfigFiles(username, out pStruct, ref count);
            for (int i = 0; i < count; i++)
            {
                // Element i sits at base + i * Marshal.SizeOf(FilePath); with a 520-byte struct, i
                // = 2 reads from base + 1040.
                IntPtr pNodeItem = new IntPtr(pStruct.ToInt64() + Marshal.SizeOf(typeof(FilePath)) * i);
                FilePath node = (FilePath)Marshal.PtrToStructure(pNodeItem, typeof(FilePath));
                _curFilePaths.Add(node);
            }
            // FreeCoTaskMem releases memory from the COM task allocator, so the buffer returned
            // through pStruct has to come from that allocator.
            Marshal.FreeCoTaskMem(pStruct);
        }
        /// <summary>
        /// Refills _curNetCard with one NetCard per adapter. The list is cleared before the result
        /// check, so a nonzero result leaves it empty, and the buffer is freed on both paths.
        /// </summary>
        public void GetCurrentNetCard()
        {
            IntPtr pStruct = new IntPtr();
            int count = 0; // Get All NIC Info Length
            int result = NetTunnelLib.GetAllNICInfo(out pStruct, ref count);
            _curNetCard.Clear();
            if (result == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Same stride walk as in GetCurrentWgCfgs, here using the size of NetCard.
                    IntPtr pNodeItem = new IntPtr(pStruct.ToInt64() + Marshal.SizeOf(typeof(NetCard)) * i);
                    NetCard node = (NetCard)Marshal.PtrToStructure(pNodeItem, typeof(NetCard));
                    this._curNetCard.Add(node);
                }
            }
            Marshal.FreeCoTaskMem(pStruct);
        }
        private void test_get_network_info()
        {
            IntPtr pStruct = new IntPtr();
            int count = 0; // Get All NIC Info Length
            int result = NetTunnelLib.GetAllNICInfo(out pStruct, ref count);
            Console.WriteLine("Result {0}, total {1}", result, count);
            for (int i=0;i< count;i++)
            {
                IntPtr pNodeItem = new IntPtr(pStruct.ToInt64() + Marshal.SizeOf(typeof(NetCard)) * i);
                NetCard node = (NetCard)Marshal.PtrToStructure(pNodeItem, typeof(NetCard));
                Console.WriteLine("UUID:{0}", node.UUID);
                Console.WriteLine("Name:{0}", node.Name);
                Console.WriteLine("Description:{0}", node.Description);
                Console.WriteLine("Index:{0}", node.IfIndex);
                Console.WriteLine("Ip:{0}", node.IpAddr);
                Console.WriteLine("NetMask:{0}", node.NetMask);
                Console.WriteLine("MacAddr:{0}", node.MacAddr);
            }
            
            Marshal.FreeCoTaskMem(pStruct);
        }
        private void test_create_wg_key()
        {
            StringBuilder s1 = new StringBuilder(65), s2 = new StringBuilder(65);
            int result = NetTunnelLib.GenerateWireguardKeyPairs(s1, 64, s2, 64);
            lstLogs.Items.Add(result.ToString()+ ": ["+s1.ToString()+"] / [" + s2.ToString()+"]");
        }
        private void test_create_wg_svr_cfg()
        {
            WgSvrConfig cfg = new WgSvrConfig();
            cfg.Name = "wg_svr";
            cfg.Address = "10.10.10.250/24";
            cfg.ListenPort = 10000;
            cfg.PrivateKey = "<WG_SERVER_PRIVATE_KEY>";
            cfg.CliPubKey = "6BWnmkCJqJC5iNoCEZWTxwGNG7qwkxFoVgAk4DoIKCk=";
            cfg.AllowNet = "10.10.10.5/32";
            int result = NetTunnelLib.WireGuardCreateServerConfig(cfg);
            Console.WriteLine("Create WireGuard Server Configure File: {0}", result);
        }
        public void test_create_wg_cli_cfg()
        {
            WgCliConfig cfg = new WgCliConfig();
            cfg.Name = "wg_cli";
            cfg.Address = "10.10.10.1/32";
            cfg.PrivateKey = "<WG_CLIENT_PRIVATE_KEY>";
            cfg.SvrPubKey = "8KEaqtWM5U35SR8S3QJriGHPr0VIqvk8A7BEuOjjp1M=";
            cfg.AllowNet = "10.10.10.0/24, 10.0.4.16/30";
            cfg.ServerURL = "203.0.113.10:10010";
            int result = NetTunnelLib.WireGuardCreateClientConfig(cfg);
            Console.WriteLine("Create WireGuard Client Configure File: {0}", result);
        }
        private void test_uninstall_wg_server()
        {
            int result = NetTunnelLib.WireGuardInstallServerService(false);
            Console.WriteLine("Uninstall Result: {0}", result);
        }
        private void test_install_wg_server()
        {
            int result = NetTunnelLib.WireGuardInstallServerService(true);
            Console.WriteLine("Install Result: {0}", result);
        }
        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-reads the adapters and clears both submenus before refilling them, so repeated clicks
        /// do not stack duplicate entries.
        /// </summary>
        private void menuControlRefInterface_Click(object sender, EventArgs e)
        {
            GetCurrentNetCard();
            NetCardMenuItems menuItemBuilder = new NetCardMenuItems(_curNetCard);
            NetCardMenuItems trayMenuItemBuilder = new NetCardMenuItems(_curNetCard);
            menuSetModeShareNet.DropDownItems.Clear();
            trapMenuSysInterface.DropDownItems.Clear();
            foreach (ToolStripMenuItem item in menuItemBuilder.GetMenuItems())
            {
                menuSetModeShareNet.DropDownItems.Add(item);
            }
            foreach (ToolStripMenuItem item in trayMenuItemBuilder.GetMenuItems())
            {
                trapMenuSysInterface.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Only an OK result stores and forwards the chosen path; cancelling keeps the previous
        /// _wireguardPath and the SDK setting unchanged.
        /// </summary>
        private void menuSetVPNPath_Click(object sender, EventArgs e)
        {
            DialogResult result = ofDlgWireGuard.ShowDialog();
            if (result == DialogResult.OK)
            {
                _wireguardPath = ofDlgWireGuard.FileName;
                NetTunnelLib.SetWireguardPath(_wireguardPath);
            }
        }

        /// <summary>
        /// Keeps the client and server items opposite each other. Example: client checked and
        /// server unchecked; clicking client unchecks it and checks server, so the SDK is set up
        /// again with true.
        /// </summary>
        private void menuSetModeClient_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuClick = (ToolStripMenuItem)sender;
            if (menuClick.Checked)
            {
                menuClick.Checked = false;
                menuSetModeServer.Checked = true;
            }
            else
            {
                menuClick.Checked = true;
                menuSetModeServer.Checked = false;
            }
            NetTunnelLib.TunnelSDKInitEnv(System.Environment.CurrentDirectory, "http://tunnel-server.example:9276", menuSetModeServer.Checked);
        }

        /// <summary>
        /// Mirror of menuSetModeClient_Click: a click on server flips both items, and the server
        /// item's new state goes to the SDK.
        /// </summary>
        private void menuSetModeServer_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuClick = (ToolStripMenuItem)sender;
            if (menuClick.Checked)
            {
                menuClick.Checked = false;
                menuSetModeClient.Checked = true;
            }
            else
            {
                menuClick.Checked = true;
                menuSetModeClient.Checked = false;
            }
            NetTunnelLib.TunnelSDKInitEnv(System.Environment.CurrentDirectory, "http://tunnel-server.example:9276", menuSetModeServer.Checked);
        }

        /// <summary>
        /// Minimizing shows the tray icon and hides the window and its taskbar button. Any other
        /// state, such as Normal set by trapMenuShowMainWnd_Click, hides the icon and brings the
        /// taskbar button back.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                notifyIconMain.Visible = true;
                this.Hide();
                this.ShowInTaskbar = false;
            }
            else
            {
                notifyIconMain.Visible = false;
                this.ShowInTaskbar = true;
            }
        }

        /// <summary>
        /// The lambda runs when LoginForm raises onLoginServer and reads UserName and Password from
        /// HashArgs. A zero result refreshes _userConfig, the per-user file paths and the server
        /// submenu, while a nonzero result only shows a message. ShowDialog keeps the form modal
        /// until the login window closes.
        /// </summary>
        private void menuFileLogin_Click(object sender, EventArgs e)
        {
            LoginForm loginForm = new LoginForm();
            loginForm.onLoginServer += new EventHandler<HashValuesEventArgs>((object o, HashValuesEventArgs args) => {
                IntPtr pStruct = new IntPtr();
                if (NetTunnelLib.GetUserClientConfigure(args.HashArgs["UserName"] as string, args.HashArgs["Password"] as string, out pStruct) == 0)
                {
                    // The native struct is copied field by field into the managed _userConfig, so
                    // later handlers use this copy instead of the native pointer.
                    UserClientConfig cfg = (UserClientConfig)Marshal.PtrToStructure(pStruct, typeof(UserClientConfig));
                    _userConfig.scgCtrlAppId = cfg.scgCtrlAppId;
                    _userConfig.scgTunnelAppId = cfg.scgTunnelAppId;
                    _userConfig.cliPrivateKey = cfg.cliPrivateKey;
                    _userConfig.cliPublicKey = cfg.cliPublicKey;
                    _userConfig.cliAddress = cfg.cliAddress;
                    
                    // Cleared before copying, so logging in again replaces the previous machine
                    // list. tolVM entries are read from pVMConfig at the stride of
                    // VirtualMathineConfig.
                    _userConfig.vmList.Clear();
                    for (int i=0; i < cfg.tolVM; i++)
                    {
                        IntPtr pNodeItem = new IntPtr(cfg.pVMConfig.ToInt64() + Marshal.SizeOf(typeof(VirtualMathineConfig)) * i);
                        VirtualMathineConfig node = (VirtualMathineConfig)Marshal.PtrToStructure(pNodeItem, typeof(VirtualMathineConfig));
                        _userConfig.vmList.Add(node);
                    }
                    this.GetCurrentWgCfgs(args.HashArgs["UserName"] as string);
                    // The server submenu is rebuilt from the new vmList and cleared first, so only
                    // the current user's machines are listed.
                    ServerMenuItems menuItemBuilder = new ServerMenuItems(_userConfig.vmList);

                    // Set to Main Menu
                    this.menuSetModeShareServer.DropDownItems.Clear();
                    foreach(ToolStripMenuItem item in menuItemBuilder.GetMenuItems())
                    {
                        this.menuSetModeShareServer.DropDownItems.Add(item);
                    }
                }
                else
                {
                    MessageBox.Show("Login Error");
                }
            });
            loginForm.ShowDialog();
        }

        /// <summary>
        /// Show comes before setting Normal; that state change fires MainForm_SizeChanged, which
        /// hides the tray icon and restores the taskbar button, and then Activate brings the window
        /// to the front.
        /// </summary>
        private void trapMenuShowMainWnd_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        /// <summary>
        /// Hides the window without changing WindowState, so MainForm_SizeChanged does not run and
        /// the tray icon keeps its current visibility.
        /// </summary>
        private void trapMenuHideMain_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void trapMenuExit_Click(object sender, EventArgs e)
        {
            // Environment.Exit ends the process at once, without raising the form's closing
            // events.
            Environment.Exit(0);
        }

        /// <summary>
        /// Both selections come from the static GetSelectItemData of the two menu builders. The
        /// selected card's address and mask are turned into a network value, which is shown and
        /// then sent to the remote side together with the machine's vmId.
        /// </summary>
        private void menuControlSetCliParams_Click(object sender, EventArgs e)
        {
            int result;
            VirtualMathineConfig? vmConfig = ServerMenuItems.GetSelectItemData();
            NetCard? netcard = NetCardMenuItems.GetSelectItemData();

            // An empty gateway on the selected machine, or an empty UUID on the selected card,
            // stops here with a message before any SDK call.
            if (vmConfig?.scgGateWay.Length == 0)
            {
                MessageBox.Show("未选择需要连接的用户虚拟机");
                return;
            }
            if (netcard?.UUID.Length == 0)
            {
                MessageBox.Show("未选择需要共享的本地网络");
                return;
            }
            IPNetwork net = IPNetwork.Parse(netcard?.IpAddr, netcard?.NetMask);
            MessageBox.Show(net.Value);
            // vmId is converted to text and parsed back into an Int32 for the call.
            result = NetTunnelLib.RemoteCtrlSvrCfgUserTunnel(Int32.Parse(vmConfig?.vmId.ToString()), net.Value);
            if (result != 0)
            {
                MessageBox.Show("SetTunnelConfigure Error: " + result.ToString());
            }
        }

        /// <summary>
        /// The remote side is started first; if it returns nonzero, the local call is skipped and
        /// the message names the remote step.
        /// </summary>
        private void menuControlSvrStart_Click(object sender, EventArgs e)
        {
            int result = NetTunnelLib.RemoteWireGuardControl(true);
            if (result != 0)
            {
                MessageBox.Show("RemoteWireGuardControl Error: " + result.ToString());
                return;
            }
            // Runs only after the remote start returns 0; the first argument true asks for the
            // start.
            result = NetTunnelLib.LocalWireGuardControl(true, true);
            if (result != 0)
            {
                MessageBox.Show("LocalWireGuardControl Error: " + result.ToString());
            }
        }

        /// <summary>
        /// Stops in the same order as menuControlSvrStart_Click, remote first, and skips the local
        /// stop when the remote call fails.
        /// </summary>
        private void menuControlSvrStop_Click(object sender, EventArgs e)
        {
            int result = NetTunnelLib.RemoteWireGuardControl(false);
            if (result != 0)
            {
                MessageBox.Show("RemoteWireGuardControl Error: " + result.ToString());
                return;
            }
            result = NetTunnelLib.LocalWireGuardControl(false, true);
            if (result != 0)
            {
                MessageBox.Show("LocalWireGuardControl Error: " + result.ToString());
            }
        }

        private void menuControlHeartStart_Click(object sender, EventArgs e)
        {
            // The callback writes the message with its time value appended to the console. The
            // native side keeps calling it, so the form's field keeps the delegate alive.
            _heartCallBack = new HeartCallBack((string msg, uint tm) => {
                Console.WriteLine(msg + tm.ToString());
            });

            // Each start builds a new delegate in _heartCallBack before the call, and a nonzero
            // result is only reported.
            int result = NetTunnelLib.RemoteHeartControl(true, _heartCallBack);
            if (result != 0)
            {
                MessageBox.Show("Error: " + result.ToString());
                return;
            }
        }

        private void menuControlHeartStop_Click(object sender, EventArgs e)
        {
            // Stopping passes null as the callback together with false.
            int result = NetTunnelLib.RemoteHeartControl(false, null);
            if (result != 0)
            {
                MessageBox.Show("Error: " + result.ToString());
                return;
            }
        }
    }
}
