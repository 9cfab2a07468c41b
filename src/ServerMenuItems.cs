using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NetTunnelApp
{
    /// <summary>
    /// Builds one menu item per cloud machine of the logged-in user. The machine last clicked is
    /// the one GetSelectItemData returns.
    /// </summary>
    public class ServerMenuItems
    {
        private static readonly VirtualMathineConfig Unselected = new VirtualMathineConfig { scgGateWay = string.Empty };
        private static VirtualMathineConfig _selectItem = Unselected;
        private readonly List<VirtualMathineConfig> _vmList;

        public ServerMenuItems(List<VirtualMathineConfig> vmList)
        {
            _vmList = vmList;
            // A new list replaces the old items, so nothing is picked until one of them is clicked.
            _selectItem = Unselected;
        }

        public List<ToolStripMenuItem> GetMenuItems()
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            foreach (VirtualMathineConfig vmConfig in _vmList)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(vmConfig.vmId.ToString() + " (" + vmConfig.scgGateWay + ")");
                item.Click += new EventHandler((object sender, EventArgs e) => {
                    foreach (ToolStripMenuItem other in items)
                    {
                        other.Checked = false;
                    }
                    item.Checked = true;
                    _selectItem = vmConfig;
                });
                items.Add(item);
            }
            return items;
        }

        public static VirtualMathineConfig? GetSelectItemData()
        {
            return _selectItem;
        }
    }
}
