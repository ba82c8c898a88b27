using system = System;
using app = Lanvoza.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ot = System.Collections.Generic.Dictionary<string,string>;
using p4 = Lanvoza.WinForms.Properties;
using sd = System.Data.SQLite;
using sf = System.Drawing;
using so = System.IO;
using sw = System.Windows.Forms;

namespace Lanvoza.WinForms.Controls
{
    #region delegates
    /// <summary>
    /// Matches the System.EventHandler signature, so any EventHandler-shaped method can be
    /// attached.
    /// </summary>
    public delegate void MiTextChangedDelegate(object sender, system.EventArgs e);
    #endregion delegates
}
