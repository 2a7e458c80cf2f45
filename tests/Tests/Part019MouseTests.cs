using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part019MouseTests
    {
        /// <summary>
        /// The calibration distance line is dragged on the live viewer while Preferences is open, so the dialog
        /// must leave the main window to the mouse: the menu click returns with the dialog still open.
        /// </summary>
        [Fact]
        public void PreferencesStayOpenWithoutHoldingTheMainWindow()
        {
            var mainForm = new Form();
            var options = new ToolStripMenuItem("Options");
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.OptionsMenu).Returns(options);
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var services = new Mock<IFrameworkServices>();
            services.Setup(s => s.GUIManager).Returns(gui.Object);
            var view = new PreferencesView();
            view.Initialise(services.Object);
            view.Activate();
            int stored = 0;
            view.AddTabPage(new TabPage("Magnification"), delegate { stored++; });
            // A dialog that held the main window would only return here once this timer closed it.
            var timer = new Timer { Interval = 1000 };
            timer.Tick += delegate { timer.Stop(); Dialog(mainForm).Close(); };
            timer.Start();

            options.DropDownItems[0].PerformClick();
            timer.Dispose();

            Form dialog = Dialog(mainForm);
            Assert.NotNull(dialog);
            Assert.Equal(0, stored);
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.Equal(1, stored);
        }

        static Form Dialog(Form owner)
        {
            foreach (Form f in Application.OpenForms) if (f.Owner == owner && f.Visible) return f;
            return null;
        }
    }
}
