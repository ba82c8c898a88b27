using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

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
