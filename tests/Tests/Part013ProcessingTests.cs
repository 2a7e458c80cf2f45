using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;
using Leadtools;
using Moq;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    [Collection("hardware")]
    public class Part013ProcessingTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static object Get(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, Any);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name, Any).GetValue(o, null);
        }

        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        /// <summary>The LAS EZ processing control (the educational one, with Invert and Grey) over a framework whose main form is a plain form.</summary>
        static LASProcessingCtrl EducationalProcessing()
        {
            var framework = new Mock<IFrameworkServices> { DefaultValue = DefaultValue.Mock };
            framework.Setup(f => f.GUIManager.GetMainForm()).Returns(new Form());
            return (LASProcessingCtrl)Activator.CreateInstance(typeof(LASProcessingCtrl).Assembly.GetType("VelmeTro.Framework.LASProcessingCtrlEducational"), framework.Object);
        }

        [Fact]
        public void GreyKeepsEachPixelsIntensity()
        {
            LASProcessingCtrl ctrl = EducationalProcessing();
            using (var bmp = new Bitmap(2, 1, PixelFormat.Format24bppRgb))
            {
                bmp.SetPixel(0, 0, Color.FromArgb(202, 0, 54));
                bmp.SetPixel(1, 0, Color.Yellow);
                ctrl.OriginalImage = new RasterImage(bmp);
            }
            Call(ctrl, "convertToMonoBtn_Click", ctrl, EventArgs.Empty);
            System.Threading.Thread.Sleep(1000); // the colour sliders apply after a one-shot timer

            using (RasterImage grey = ctrl.Processed)
            using (var bmp = (Bitmap)grey.ConvertToGdiPlusImage())
            {
                Assert.Equal(Color.FromArgb(85, 85, 85).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(170, 170, 170).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
            }
        }

        [Fact]
        public void TheProcessingPanelsHoldTheirControlsAtTheTabsWidth()
        {
            // The Processing step's tab page is 288 pixels wide (1280 x 1024 screen); its layout gives each panel that width.
            LASProcessingCtrl ctrl = EducationalProcessing();
            ctrl.TabPage.Width = 288;
            Call(Get(ctrl.TabPage, "tabPageLayout"), "RefreshPositioning");
            // Convert to colour is hidden in LAS EZ.
            foreach (Control panel in ctrl.TabPage.Controls)
            {
                Assert.Equal(288, panel.Width);
                foreach (Control c in panel.Controls.Cast<Control>().Where(c => c.Name != "" && c.Name != "convertToColour")) Assert.True(c.Right <= panel.Width - 6, panel.Text + ": " + c.Name + " ends at " + c.Right);
            }
        }
    }
}
