/*
 * Event arguments that carry a table of named values to handlers.
 */
using System;
using System.Collections;

namespace NetTunnelApp
{
    public class HashValuesEventArgs : EventArgs
    {
        public Hashtable HashArgs { get; } = new Hashtable();
    }
}
