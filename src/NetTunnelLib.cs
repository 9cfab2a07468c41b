/*
 * Declares the native tunnel SDK's data layouts and its entry points, all called with the C
 * calling convention from the TunnelSDK library. The structs with ByValTStr fields mirror
 * fixed-size ANSI character arrays that sit inline in the record. WgSvrConfig and WgCliConfig have
 * no size attributes, so their strings travel as pointers instead. Lists such as interfaces and
 * file paths come back as an out pointer, with the count passed by ref, and the caller reads the
 * records from that pointer. Methods with bool parameters pass them as 4-byte Win32 BOOL values.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NetTunnelApp
{
    public enum LogLevel
    {
        LOG_DEBUG = 0,
    }

    /// <summary>
    /// The field order and sizes must match the native record exactly, because sequential layout
    /// copies fields in declaration order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NetCard
    {
        /// <summary>
        /// Each SizeConst counts the terminating null, so UUID holds at most 63 characters and a
        /// longer string is cut on marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string UUID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public string Description;
        public int IfIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string IpAddr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string NetMask;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string MacAddr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FilePath
    {
        /// <summary>
        /// 260 is the classic Windows MAX_PATH, so this buffer holds at most 259 characters and a
        /// longer path is truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string Path;
    }

    /// <summary>
    /// This is a class with sequential layout, so passing it to an import hands the native side a
    /// pointer to a copy of these fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class WgSvrConfig
    {
        /// <summary>
        /// With no MarshalAs, each string field marshals as a pointer to an ANSI string rather than
        /// an inline buffer.
        /// </summary>
        public string Name;
        public string Address;
        public int ListenPort;
        public string PrivateKey;
        public string CliPubKey;
        public string AllowNet;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class WgCliConfig
    {
        public string Name;
        public string Address;
        public string PrivateKey;
        public string SvrPubKey;
        public string AllowNet;
        public string ServerURL;
    }

    /// <summary>
    /// Describes one cloud machine of the logged-in user; the machine menu shows it as its id
    /// followed by scgGateWay in brackets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct VirtualMathineConfig
    {
        public uint vmId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string scgGateWay;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class UserClientConfig
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string scgCtrlAppId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string scgTunnelAppId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string cliPrivateKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string cliPublicKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string cliAddress;
        public int tolVM;
        /// <summary>
        /// Because this is a raw pointer, the records it refers to are not marshalled with this
        /// object and have to be read from it separately.
        /// </summary>
        public IntPtr pVMConfig;
    }

    /// <summary>
    /// The native side may call this after the registering call has returned, so the delegate given
    /// to RemoteHeartControl must stay referenced until the heartbeat stops. A collected delegate
    /// leaves the SDK holding a dead function pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void HeartCallBack(string msg, uint tm);

    /// <summary>
    /// Binding of the native tunnel SDK. Every call returns 0 on success.
    /// </summary>
    public static class NetTunnelLib
    {
        private const string DllName = "TunnelSDK";

        /// <summary>
        /// With no CharSet on these imports, string arguments use the default ANSI marshalling and
        /// reach the native side as char* buffers.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int InitTunnelSDKLog(string logFile, LogLevel level);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TunnelSDKInitEnv(string workDir, string serverUrl, bool isServer);

        /// <summary>
        /// netCards comes back as a raw pointer, so its entries must be read out as NetCard
        /// records, each of Marshal.SizeOf&lt;NetCard&gt;() bytes.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAllNICInfo(out IntPtr netCards, ref int count);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetUserConfigFiles(string userName, out IntPtr filePaths, ref int count);

        /// <summary>
        /// The caller owns both buffers; each StringBuilder's capacity must be at least the size
        /// passed with it, so the native write fits.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GenerateWireguardKeyPairs(StringBuilder privateKey, int privateKeySize, StringBuilder publicKey, int publicKeySize);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int WireGuardCreateServerConfig(WgSvrConfig cfg);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int WireGuardCreateClientConfig(WgCliConfig cfg);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int WireGuardInstallServerService(bool install);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetWireguardPath(string path);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetUserClientConfigure(string userName, string password, out IntPtr config);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RemoteCtrlSvrCfgUserTunnel(int vmId, string network);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RemoteWireGuardControl(bool start);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int LocalWireGuardControl(bool start, bool flag);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RemoteHeartControl(bool start, HeartCallBack callback);
    }
}
