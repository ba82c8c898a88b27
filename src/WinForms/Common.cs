using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Lanvoza.WinForms.Controls;

namespace Lanvoza.WinForms
{
    /// <summary>
    /// What the screens and dialogs share: the main window, the images of Properties.Resources by
    /// name, and whether documents can be opened.
    /// </summary>
    public static class Common
    {
        public static frmMain MainForm { get; set; }

        public static Bitmap TheResource(string name)
        {
            return (Bitmap)Properties.Resources.ResourceManager.GetObject(name);
        }

        /// <summary>
        /// Of a group of switch buttons the chosen one stays checked and is disabled, so that a
        /// second click cannot uncheck it; the others are unchecked (raising their CheckedChanged)
        /// and enabled.
        /// </summary>
        public static void SwitchTo(miSwitchButton[] group, miSwitchButton chosen)
        {
            foreach (miSwitchButton chk in group)
            {
                if (chk != chosen)
                    chk.Checked = false;
                chk.Enabled = (chk != chosen);
            }
        }

        /// <summary>
        /// Windows: a program is registered for .pdf. Elsewhere: the desktop's opener exists.
        /// </summary>
        public static bool HasPDFViewer
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    return File.Exists("/usr/bin/xdg-open");

                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(".pdf"))
                    return key != null;
            }
        }
    }
}
