using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NetTunnelApp
{
    /// <summary>
    /// Builds one menu item per network interface. The interface last clicked in any menu built
    /// from the current list is the one GetSelectItemData returns.
    /// </summary>
    public class NetCardMenuItems
    {
        private static readonly NetCard Unselected = new NetCard { UUID = string.Empty };
        private static NetCard _selectItem = Unselected;
        private readonly List<NetCard> _netCards;

        public NetCardMenuItems(List<NetCard> netCards)
        {
            _netCards = netCards;
            // A new list replaces the old items, so nothing is picked until one of them is clicked.
            _selectItem = Unselected;
        }

        public List<ToolStripMenuItem> GetMenuItems()
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            foreach (NetCard netCard in _netCards)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(netCard.Name + " (" + netCard.IpAddr + ")");
                item.Click += new EventHandler((object sender, EventArgs e) => {
                    foreach (ToolStripMenuItem other in items)
                    {
                        other.Checked = false;
                    }
                    item.Checked = true;
                    _selectItem = netCard;
                });
                items.Add(item);
            }
            return items;
        }

        public static NetCard? GetSelectItemData()
        {
            return _selectItem;
        }
    }
}
