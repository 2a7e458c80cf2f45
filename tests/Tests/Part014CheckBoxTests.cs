using System.Drawing;
using VelmeTro.GUI;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part014CheckBoxTests
    {
        [Fact]
        public void CheckedCheckBoxShowsATick()
        {
            using (var box = new RALVONOCheckBox { Text = "Calibrate image", Size = new Size(120, 21), Checked = true })
            using (var bitmap = new Bitmap(box.Width, box.Height))
            {
                box.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                // The tick is drawn in black inside the box at the left (its shadow lies below and right of it).
                int dark = 0;
                for (int x = 0; x < 20; x++)
                    for (int y = 0; y < 18; y++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        if (c.A == 255 && c.GetBrightness() < 0.15f) dark++;
                    }
                Assert.InRange(dark, 20, 60);
            }
        }
    }
}
