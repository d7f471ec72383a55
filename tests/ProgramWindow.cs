using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MAUserInterface;

namespace MATests
{
    /// <summary>
    /// Drives the program's main window the way a user does: its menus, tool strip and panels.
    /// </summary>
    public static class ProgramWindow
    {
        /// <summary>
        /// Opens the main window as Program.Main does and lets it load.
        /// </summary>
        public static MechAnalyzer Open()
        {
            MechAnalyzer window = new MechAnalyzer();
            window.Show();
            Application.DoEvents();
            return window;
        }

        public static void ClickMenu(MechAnalyzer _window, params string[] _path)
        {
            ToolStripItemCollection items = _window.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in _path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
            Application.DoEvents();
        }

        public static T ToolItem<T>(MechAnalyzer _window, Func<T, bool> _match) where T : ToolStripItem
        {
            return _window.Controls.OfType<ToolStrip>().Where(s => !(s is MenuStrip))
                          .SelectMany(s => s.Items.OfType<T>()).Single(_match);
        }

        public static TrackBar FrameBar(MechAnalyzer _window)
        {
            return (TrackBar)ToolItem<ToolStripControlHost>(_window, h => h.Control is TrackBar).Control;
        }

        public static T Find<T>(Control _root, string _name) where T : Control
        {
            return (T)_root.Controls.Find(_name, true).Single();
        }

        public static Label Message(MechAnalyzer _window)
        {
            return _window.MechanismForm.Controls.OfType<Label>().Single();
        }

        /// <summary>
        /// What the 3D view shows, through its Save View As Image.
        /// </summary>
        public static Bitmap View(MechAnalyzer _window)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            _window.Model3DForm.SaveViewAsImage(file);
            using (Bitmap saved = new Bitmap(file))
            {
                Bitmap copy = new Bitmap(saved);
                File.Delete(file);
                return copy;
            }
        }

        /// <summary>
        /// Bounds of what is not background, leaving out the axis marker in the lower left.
        /// </summary>
        public static Rectangle Drawn(Bitmap _image)
        {
            Color background = _image.GetPixel(_image.Width / 2, 2);
            int left = _image.Width, top = _image.Height, right = 0, bottom = 0;
            for (int y = 0; y < _image.Height; y++)
            {
                for (int x = 0; x < _image.Width; x++)
                {
                    if ((x > 80 || y < _image.Height - 80) && _image.GetPixel(x, y) != background)
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        /// <summary>
        /// Number of pixels in which two views differ.
        /// </summary>
        public static int Difference(Bitmap _a, Bitmap _b)
        {
            int count = 0;
            for (int y = 0; y < _a.Height; y++)
            {
                for (int x = 0; x < _a.Width; x++)
                {
                    count += _a.GetPixel(x, y) == _b.GetPixel(x, y) ? 0 : 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Runs the message loop until the condition holds, for at most ten seconds.
        /// </summary>
        public static bool Pump(Func<bool> _done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!_done() && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return _done();
        }
    }
}
