using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lanvoza.Core;
using Lanvoza.WinForms.Properties;

namespace Lanvoza.WinForms.Controls
{
    /// <summary>
    /// Helpers shared by the screens and the controls.
    /// </summary>
    public static class MiControls
    {
        /// <summary>
        /// A new bitmap of the given size holding the image stretched to fit; the original is left
        /// to the caller.
        /// </summary>
        public static Bitmap ResizeImage(Bitmap image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        /// <summary>
        /// A picture file shrunk to the given size, or null when there is none; the file is not
        /// kept open.
        /// </summary>
        public static Bitmap LoadPicture(string filename, int width, int height)
        {
            if ((filename == null) || !MessageBoard.FileManager.FileExists(filename))
                return null;
            Bitmap raw = (Bitmap)Image.FromFile(filename);
            Bitmap image = ResizeImage(raw, width, height);
            raw.Dispose();
            return image;
        }

        /// <summary>
        /// Shows the state of a tick toggle: the tick image when checked, nothing when not.
        /// </summary>
        public static void SetCheckbuttonState(CheckBox chk)
        {
            chk.Text = "";
            chk.Image = chk.Checked ? Resources.tick : null;
        }

        /// <summary>
        /// Checks or unchecks the toggle (raising CheckedChanged) and shows that state.
        /// </summary>
        public static void SetCheckbuttonState(CheckBox chk, bool isChecked)
        {
            chk.Checked = isChecked;
            SetCheckbuttonState(chk);
        }
    }
}
