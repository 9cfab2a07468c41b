using System.Collections.Generic;

namespace NetTunnelApp
{
    /// <summary>
    /// Managed copy of the logged-in user's UserClientConfig and machine list.
    /// </summary>
    public class UserClientCfg
    {
        public string scgCtrlAppId;
        public string scgTunnelAppId;
        public string cliPrivateKey;
        public string cliPublicKey;
        public string cliAddress;
        public List<VirtualMathineConfig> vmList = new List<VirtualMathineConfig>();
    }
}
