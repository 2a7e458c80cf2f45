using System;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelmeTro.Framework;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part024Tests
    {
        readonly Form mainForm = new Form();

        /// <summary>A PreferencesView activated in a framework whose Options menu is the one given.</summary>
        PreferencesView ActivePreferences(ToolStripMenuItem optionsMenu)
        {
            var gui = new Mock<IGUIManager>();
            gui.Setup(g => g.OptionsMenu).Returns(optionsMenu);
            gui.Setup(g => g.GetMainForm()).Returns(mainForm);
            var services = new Mock<IFrameworkServices>();
            services.Setup(s => s.GUIManager).Returns(gui.Object);
            var view = new PreferencesView();
            view.Initialise(services.Object);
            view.Activate();
            return view;
        }

        /// <summary>Opens Options → Preferences and closes the dialog with the given button once it shows.</summary>
        /// <returns>The number of pages the dialog showed.</returns>
        int OpenPreferencesAndClose(ToolStripMenuItem optionsMenu, PreferencesView view, bool ok)
        {
            int pages = -1;
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form dialog = null;
                try { foreach (Form f in Application.OpenForms) if (f.Owner == mainForm && f.Visible) dialog = f; }
                catch (InvalidOperationException) { return; } // another test's thread opened or closed a form: look again
                if (dialog == null) return;
                timer.Stop();
                foreach (Control c in dialog.Controls) if (c is TabControl) pages = ((TabControl)c).TabPages.Count;
                ((Button)(ok ? dialog.AcceptButton : dialog.CancelButton)).PerformClick();
            };
            view.PreferencesAboutToBeShown += delegate { timer.Start(); };
            optionsMenu.DropDownItems[0].PerformClick();
            while (pages == -1) Application.DoEvents(); // the dialog is modeless: run the messages until it closed
            timer.Dispose();
            return pages;
        }

        [Fact]
        public void PreferencesShowTheAddedPagesAndOkRunsTheirHandlers()
        {
            var options = new ToolStripMenuItem("Options");
            PreferencesView view = ActivePreferences(options);
            var image = new TabPage("Image");
            var shutdown = new TabPage("Shutdown");
            var gallery = new TabPage("Gallery");
            int imageOk = 0, galleryOk = 0, cancelled = 0;
            view.AddTabPage(image, delegate { imageOk++; });
            view.AddTabPage(shutdown, delegate { });
            EventHandler galleryHandler = delegate { galleryOk++; };
            view.AddTabPage(gallery, galleryHandler);
            view.RemoveTabPage(gallery, galleryHandler);
            view.CancelButtonClick += delegate { cancelled++; };

            Assert.Equal(2, OpenPreferencesAndClose(options, view, true));

            Assert.Equal(new[] { 1, 0, 0 }, new[] { imageOk, galleryOk, cancelled });
            Assert.False(image.IsDisposed);
            Assert.Null(image.Parent);

            view.Deactivate();
            Assert.Empty(options.DropDownItems);
        }

        [Fact]
        public void CancelLeavesThePagesUnstored()
        {
            var options = new ToolStripMenuItem("Options");
            PreferencesView view = ActivePreferences(options);
            var magnification = new Mock<IMagnificationPreferencesView>();
            magnification.Setup(m => m.MagnificationTabPage).Returns(new TabPage("Magnification"));
            int stored = 0, cancelled = 0;
            view.AddMagnificationPage(magnification.Object, delegate { stored++; });
            view.AddTabPage(new TabPage("Image"), delegate { stored++; });
            view.CancelButtonClick += delegate { cancelled++; };

            Assert.Equal(2, OpenPreferencesAndClose(options, view, false));

            Assert.Equal(new[] { 0, 1 }, new[] { stored, cancelled });
            Assert.Same(magnification.Object, view.MagnificationPreferencesView);
        }
        [Fact]
        public void WithoutASupportedCameraExitNeitherAsksNorReadsTheShutdownPreference()
        {
            // A strict user manager fails the test on any read or write of a preference.
            var users = new Mock<IUserManager>(MockBehavior.Strict);
            var services = new Mock<IFrameworkServices>();
            services.Setup(s => s.UserManager).Returns(users.Object);
            var lasez = new LASEZ();
            const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(BasePlugin).GetField("theFramework", Any).SetValue(lasez, services.Object);
            typeof(LASEZ).GetField("_camera", Any).SetValue(lasez, new CameraHWModel()); // no device: camera type None
            typeof(LASEZ).GetField("_showCameraSettingsOnShutdown", Any).SetValue(lasez, true);

            typeof(LASEZ).GetMethod("LoadShutdownPreferences", Any).Invoke(lasez, null);
            typeof(LASEZ).GetMethod("ShowCameraSettingsOnShutDown", Any).Invoke(lasez, null);
            typeof(LASEZ).GetMethod("SaveShutdownPreferences", Any).Invoke(lasez, null);

            Assert.True((bool)typeof(LASEZ).GetField("_showCameraSettingsOnShutdown", Any).GetValue(lasez));
            Assert.False((bool)typeof(LASEZ).GetMethod("IsShutdownPageRequired", Any).Invoke(lasez, null));
        }

        /// <summary>
        /// The calibration distance line is dragged on the live viewer while Preferences is open, so the dialog
        /// must leave the main window to the mouse: the menu click returns with the dialog still open.
        /// </summary>
        [Fact]
        public void PreferencesStayOpenWithoutHoldingTheMainWindow()
        {
            var options = new ToolStripMenuItem("Options");
            PreferencesView view = ActivePreferences(options);
            int stored = 0;
            view.AddTabPage(new TabPage("Magnification"), delegate { stored++; });
            Form dialog = null;
            // A dialog that held the main window would only return here once this timer closed it.
            var timer = new Timer { Interval = 1000 };
            timer.Tick += delegate { timer.Stop(); foreach (Form f in Application.OpenForms) if (f.Owner == mainForm) f.Close(); };
            timer.Start();

            options.DropDownItems[0].PerformClick();
            timer.Dispose();

            foreach (Form f in Application.OpenForms) if (f.Owner == mainForm && f.Visible) dialog = f;
            Assert.NotNull(dialog);
            Assert.Equal(0, stored);
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.Equal(1, stored);
        }
    }
}
