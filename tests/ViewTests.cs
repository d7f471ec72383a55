/*
 * Checks the View menu presets and Save View As Image on the four-bar the window shows when it
 * opens. Each case saves the view, finds the bounds of non-background pixels through ProgramWindow
 * and judges orientation from them.
 */
using System.Drawing;
using System.IO;
using MAUserInterface;
using Xunit;

namespace MATests
{
    [Collection("GL")]
    public class ViewTests
    {
        private readonly GLFixture gl;

        public ViewTests(GLFixture _gl)
        {
            gl = _gl;
        }

        /// <summary>
        /// The four-bar lies in its XY plane, so seen from the top or a side it is a thin strip.
        /// </summary>
        [Theory]
        [InlineData("Front", false, false)]
        [InlineData("Top", true, false)]
        [InlineData("Right", false, true)]
        [InlineData("Isometric", false, false)]
        [InlineData("Left", false, true)]
        [InlineData("Bottom", true, false)]
        public void ViewPresetTurnsTheFourBarAsNamed(string _preset, bool _flatVertically, bool _flatHorizontally)
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    // Clicking a preset shows the four-bar from that direction.
                    ProgramWindow.ClickMenu(window, "View", _preset);
                    Rectangle drawn = ProgramWindow.Drawn(ProgramWindow.View(window));
                    // A drawn height under 60 pixels counts as seen edge-on.
                    Assert.Equal(_flatVertically, drawn.Height < 60);
                    Assert.Equal(_flatHorizontally, drawn.Width < 60);
                }
            });
        }

        [Fact]
        public void SaveViewAsImageWritesAPngOfTheView()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    string file = Path.Combine(Path.GetTempPath(), "view-test.png");
                    window.Model3DForm.SaveViewAsImage(file);
                    byte[] bytes = File.ReadAllBytes(file);
                    Assert.True(bytes.Length > 1000);
                    // These are the first four bytes of the PNG signature.
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
                    using (Bitmap image = new Bitmap(file))
                    {
                        // The image matches the view's client area in size.
                        Assert.Equal(window.Model3DForm.ClientSize, image.Size);
                        // A non-empty box means the mechanism itself was drawn.
                        Assert.False(ProgramWindow.Drawn(image).IsEmpty);
                    }
                    File.Delete(file);
                }
            });
        }
    }
}
