/*
 * Declares an event-handler signature shaped like the standard EventHandler.
 */
using System;

namespace Lanvoza.WinForms.Controls
{
    #region delegates
    public delegate void MiTextChangedDelegate(object sender, EventArgs e);
    #endregion delegates
}
