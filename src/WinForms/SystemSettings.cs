using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lanvoza.Core;

namespace Lanvoza.WinForms
{
    /// <summary>
    /// Window positions and sizes, keyed by the form's Name ("frmTaskEdit.Location" = "x,y",
    /// "frmTaskEdit.Size" = "w,h"), kept in one small text file in the data folder.
    /// </summary>
    public static class SystemSettings
    {
        private const string FILENAME = "WindowSettings.txt";

        private static Dictionary<string, Point> _settings;

        private static string SettingsFile
        {
            get { return MessageBoard.FileManager.DocumentsPath() + FILENAME; }
        }

        /// <summary>
        /// The saved bounds of the form, or its designed size centred over the owner. They are
        /// applied to the form as well, so a caller may ignore the result.
        /// </summary>
        public static Rectangle Bounds(Form form, Control owner)
        {
            Load();

            Point size;
            if (!_settings.TryGetValue(Key(form, "Size"), out size))
                size = new Point(form.Width, form.Height);

            Point location;
            if (!_settings.TryGetValue(Key(form, "Location"), out location))
            {
                Rectangle area = (owner is Form) ? owner.Bounds : owner.RectangleToScreen(owner.ClientRectangle);
                location = new Point(area.Left + (area.Width - size.X) / 2, area.Top + (area.Height - size.Y) / 2);
            }

            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = new Rectangle(location.X, location.Y, size.X, size.Y);
            return form.Bounds;
        }

        public static void SaveBounds(Form form, bool positionOnly = false)
        {
            // A minimised or maximised window keeps the bounds it had before.
            if (form.WindowState != FormWindowState.Normal)
                return;

            Load();

            _settings[Key(form, "Location")] = form.Location;
            if (!positionOnly)
                _settings[Key(form, "Size")] = new Point(form.Width, form.Height);

            var lines = new List<string>(_settings.Count);
            foreach (KeyValuePair<string, Point> item in _settings)
                lines.Add(String.Format("{0}={1},{2}", item.Key, item.Value.X, item.Value.Y));
            File.WriteAllLines(SettingsFile, lines);
        }

        public static bool HasSetting(Form form, string setting)
        {
            Load();
            return _settings.ContainsKey(Key(form, setting));
        }

        private static string Key(Form form, string setting)
        {
            return form.Name + "." + setting;
        }

        private static void Load()
        {
            if (_settings != null)
                return;

            _settings = new Dictionary<string, Point>();
            if (!File.Exists(SettingsFile))
                return;

            foreach (string line in File.ReadAllLines(SettingsFile))
            {
                string[] parts = line.Split('=', ',');
                if (parts.Length == 3)
                    _settings[parts[0]] = new Point(parts[1].ToInt(), parts[2].ToInt());
            }
        }
    }
}
