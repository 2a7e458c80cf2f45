/*
 * Drives the control library's windows under a real message loop. Clicks are delivered through
 * SendMessage to the controls' window procedures, and private fields are read by reflection to
 * reach popups, thumb rectangles and drop-downs. Calls that block in a modal loop (message boxes,
 * context menus, dialog-floated panels) are answered by Later, whose timer runs the test's actions
 * inside that loop before the call returns. Each test builds its own form and controls and checks
 * state afterwards: selection, visibility, layout positions, event counts or painted pixels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.BaseControls;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Win32;
using Xunit;

namespace VelmeTro.Tests
{
    /// <summary>The control library (part 014), run under Xvfb like the program.</summary>
    public class Part014Tests
    {
        /// <summary>
        /// Message numbers for the left button going down and up, as sent by Click and the drag
        /// tests.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

        /// <summary>A left click at (x, y) of the control, through its window procedure.</summary>
        internal static void Click(Control control, int x, int y)
        {
            // SendMessage runs the window procedure before returning, so the control has handled
            // both messages when Click returns. MAKEWPARAM packs x and y into the position
            // argument. The down message carries 1 in wParam, the up message 0.
            WindowsAPI.SendMessage(control.Handle, WM_LBUTTONDOWN, 1, Tools.MAKEWPARAM(x, y));
            WindowsAPI.SendMessage(control.Handle, WM_LBUTTONUP, 0, Tools.MAKEWPARAM(x, y));
        }

        /// <summary>Runs action once, after delay, inside whatever message loop is then running.</summary>
        internal static void Later(int delay, Action action)
        {
            // A Windows Forms timer ticks on the thread whose message loop is running. A modal
            // loop started by Show therefore still dispatches the tick.
            var timer = new Timer { Interval = delay };
            // The timer is stopped and disposed before the action runs, so the action runs once
            // even if it starts another modal loop.
            timer.Tick += (s, e) => { timer.Stop(); timer.Dispose(); action(); };
            timer.Start();
        }

        internal static RALVONOMessageBox OpenMessageBox()
        {
            // Null when no message box is open.
            return Application.OpenForms.OfType<RALVONOMessageBox>().FirstOrDefault();
        }

        [Fact]
        public void FormShowsItsCaptionButtonsAndTheCloseButtonClosesIt()
        {
            using (var form = new RALVONOForm())
            {
                form.Text = "Caption";
                form.Size = new Size(300, 200);
                form.MaximizeButton = false;
                form.Show();
                Application.DoEvents();
                var boxes = form.Controls.OfType<PictureBox>().ToDictionary(p => p.Name);
                Assert.True(boxes["CloseBtnBox"].Visible);
                Assert.True(boxes["MinimizeBtnBox"].Visible);
                Assert.False(boxes["MaximizeBtnBox"].Visible);
                // the buttons stay at the right edge when the form grows
                form.Width = 400;
                // The close box's left edge follows the new width: 400 − 5 − 16 = 379.
                Assert.Equal(400 - 5 - 16, boxes["CloseBtnBox"].Left);

                // A click at (5, 5) of the close box, in the box's own coordinates, hides the
                // form.
                Click(boxes["CloseBtnBox"], 5, 5);
                Application.DoEvents();
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void MessageBoxAnswersWithTheButtonClickedAndTakesItsTextsFromTheResources()
        {
            string[] texts = null;
            string caption = null;
            Later(300, () =>
            {
                var box = OpenMessageBox();
                var buttons = box.Controls.OfType<RALVONOButton>().ToArray();
                texts = buttons.Select(b => b.Text).ToArray();
                caption = box.Text;
                buttons[1].PerformClick();
            });
            // Show blocks until the box closes. The timer scheduled above reads the buttons and
            // clicks the second one, No, from inside that loop.
            DialogResult answer = RALVONOMessageBox.Show("Save the changes?", null, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            Assert.Equal(DialogResult.No, answer);
            Assert.Equal(new[] { "Yes", "No" }, texts);
            // A null caption makes the box use the caption from the resource strings.
            Assert.Equal(ResourceObjects.Instance.S_MessageBox_Caption, caption);
        }

        [Fact]
        public void MessageBoxClosedWithoutAnAnswerGivesCancelOrItsOnlyButton()
        {
            Later(300, () => OpenMessageBox().Close());
            // Closed with no button pressed: for Retry/Cancel the answer is Cancel.
            Assert.Equal(DialogResult.Cancel, RALVONOMessageBox.Show("Retry?", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error));

            Later(300, () => OpenMessageBox().Close());
            // With only one button, closing the box answers with that button, OK.
            Assert.Equal(DialogResult.OK, RALVONOMessageBox.Show("Done."));
        }

        [Fact]
        public void ContextMenuPopsUpAndRunsTheClickedCommandOnly()
        {
            using (var form = new RALVONOForm())
            {
                form.Show();
                Application.DoEvents();
                var menu = new RALVONOContextMenu();
                var run = new MenuCommand("Run");
                var other = new MenuCommand("Other");
                int runs = 0, others = 0, popups = 0;
                run.Click += (s, e) => runs++;
                other.Click += (s, e) => others++;
                menu.Popup += (s, e) => popups++;
                // The entry "-" becomes a separator rather than a command.
                menu.MenuCommands.AddRange(new[] { run, new MenuCommand("-"), other });

                bool visibleWhileOpen = false;
                ToolStripItem[] shown = null;
                Later(300, () =>
                {
                    visibleWhileOpen = menu.Visible;
                    // m_PopupMenu and m_DropDown are private. The chain reaches the
                    // ToolStripDropDown that is actually shown, so that its items can be counted
                    // and clicked.
                    object popup = typeof(RALVONOContextMenu).GetField("m_PopupMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
                    var dropDown = (ToolStripDropDown)typeof(PopupMenu).GetField("m_DropDown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
                    shown = dropDown.Items.Cast<ToolStripItem>().ToArray();
                    shown[0].PerformClick();
                });
                // Show blocks until the menu closes, so the assertions below see the state after
                // the click made in the timer action.
                menu.Show(form, new Point(40, 40));

                Assert.True(visibleWhileOpen);
                // Visible while open and no longer visible once the command has run.
                Assert.False(menu.Visible);
                Assert.Equal(3, shown.Length);
                Assert.IsType<ToolStripSeparator>(shown[1]);
                Assert.Equal(1, runs);
                Assert.Equal(0, others);
                Assert.Equal(1, popups);

                // dismissed, the menu runs nothing
                Later(300, () => menu.Hide());
                // Closed through Hide without a click, so both counters stay where they were.
                menu.Show(form, new Point(40, 40));
                Assert.Equal(1, runs);
                Assert.Equal(0, others);
            }
        }

        [Fact]
        public void CallersSizeAndCornerNamesStandForTheLibrarysOwn()
        {
            var button = new RALVONOButton();
            button.FixButtonSize = ButtonSize.Normal;
            int normal = button.Height;
            button.FixButtonSize = ButtonSize.LARGE;
            int large = button.Height;
            button.FixButtonSize = ButtonSize.V_Small;
            int mini = button.Height;
            // The fixed sizes give heights of 25, 35 and 21 for Normal, LARGE and V_Small.
            Assert.Equal(new[] { 25, 35, 21 }, new[] { normal, large, mini });
            // Extended, GroupBox and All are aliases with the same values as Expanded,
            // NonCollapsible and Round.
            Assert.Equal(ControlPanelState.Expanded, ControlPanelState.Extended);
            Assert.Equal(ControlPanelStyle.NonCollapsible, ControlPanelStyle.GroupBox);
            Assert.Equal(RoundedCorner.Round, RoundedCorner.All);
        }

        [Fact]
        public void NumericUpDownClampsWhatIsEnteredAndRestoresTextThatIsNoNumber()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Invariant culture makes the decimal separator a point, so the expected text is
            // "50.0" on any machine. The finally block restores the thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                using (var form = new Form())
                {
                    var number = new RALVONONumericUpDown { Size = new Size(80, 25), Maximum = 50, DecimalPlaces = 1 };
                    form.Controls.Add(number);
                    form.Show();
                    var text = number.Controls.OfType<RALVONOTextBox>().Single();
                    int submitted = 0;
                    number.TextSubmitted += (s, e) => submitted++;
                    // Sends VK_RETURN straight to the inner text box's window, as the Enter key
                    // would, which submits the typed text.
                    Action enter = () => WindowsAPI.SendMessage(text.Handle, 0x0100, WindowsAPI.VK_RETURN, 0);

                    number.Value = 20;
                    // 75 is above Maximum 50, so the value is clamped to 50 and shown with one
                    // decimal place as "50.0". TextSubmitted fires once.
                    text.Text = "75";
                    enter();
                    Assert.Equal(50m, number.Value);
                    Assert.Equal("50.0", text.Text);
                    Assert.Equal(1, submitted);

                    // Text that is not a number is replaced by the current value's text. The value
                    // stays 50 and nothing is submitted.
                    text.Text = "abc";
                    enter();
                    Assert.Equal(50m, number.Value);
                    Assert.Equal("50.0", text.Text);
                    Assert.Equal(1, submitted);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TrackBarThumbDraggedBesideItsCentreMovesByTheDrag()
        {
            using (var form = new Form { Size = new Size(300, 100) })
            {
                // 200 px wide, thumb 10: 1.8 px a unit, so a 36 px drag is 20 units
                var track = new RALVONOTrackBar { Size = new Size(200, 24), Minimum = 0, Maximum = 100 };
                form.Controls.Add(track);
                form.Show();
                track.Value = 50;
                track.Refresh();
                // trackerRect is the private rectangle of the thumb.
                var thumb = (Rectangle)typeof(RALVONOTrackBar).GetField("trackerRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(track);
                // The press lands 3 px right of the thumb's centre. The drag then moves the thumb
                // by the pointer's movement rather than centring it on the press point: 36 px ÷
                // 1.8 px a unit = 20 units, and 50 + 20 = 70.
                int x = thumb.Left + thumb.Width / 2 + 3, y = thumb.Top + thumb.Height / 2;
                WindowsAPI.SendMessage(track.Handle, WM_LBUTTONDOWN, 1, Tools.MAKEWPARAM(x, y));
                WindowsAPI.SendMessage(track.Handle, 0x0200, 1, Tools.MAKEWPARAM(x + 36, y));
                WindowsAPI.SendMessage(track.Handle, WM_LBUTTONUP, 0, Tools.MAKEWPARAM(x + 36, y));
                Assert.Equal(70, track.Value);
            }
        }

        [Fact]
        public void ToolbarPushButtonsLatchToggleButtonsOnlyClickAndCallersButtonStyleActsAsPushButton()
        {
            using (var form = new Form { Size = new Size(400, 200) })
            {
                var toolbar = new RALVONOToolBar { Location = new Point(10, 10) };
                // Three styles: PushButton latches on each click, ToggleButton only clicks, and
                // Button behaves like PushButton.
                var push = new ToolBarBtn { Text = "P", Style = ToolBarBtnStyle.PushButton };
                var toggle = new ToolBarBtn { Text = "T", Style = ToolBarBtnStyle.ToggleButton };
                var button = new ToolBarBtn { Text = "B", Style = ToolBarBtnStyle.Button };
                toolbar.Buttons.AddRange(new[] { push, toggle, button });
                form.Controls.Add(toolbar);
                form.Show();
                Application.DoEvents();
                int toggleClicks = 0;
                toggle.Click += (s, e) => toggleClicks++;

                Click(push, 3, 3);
                Click(toggle, 3, 3);
                Click(button, 3, 3);
                // After one click each, the push button is checked and the toggle is not but
                // raised Click once. The Button style latched like the push button.
                Assert.True(push.CheckState);
                Assert.False(toggle.CheckState);
                Assert.Equal(1, toggleClicks);
                Assert.True(button.CheckState);

                // A second click on the push button releases it.
                Click(push, 3, 3);
                Assert.False(push.CheckState);
            }
        }

        [Fact]
        public void ComboBoxDropsItsListDownAndTakesTheItemClickedInIt()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var combo = new RALVONOComboBox { Location = new Point(20, 20), Width = 150 };
                foreach (var item in new[] { "One", "Two", "Three" })
                    combo.Items.Add(item);
                combo.SelectedIndex = 0;
                form.Controls.Add(combo);
                form.Show();
                Application.DoEvents();

                // A click 8 px inside the right edge, on the drop-down arrow, opens the list in a
                // separate popup form.
                Click(combo, combo.Width - 8, combo.Height / 2);
                Application.DoEvents();
                Assert.True(combo.DroppedDown);
                var popup = Application.OpenForms.OfType<ComboBoxPopUpForm>().Single();
                // The popup holds the library's list box, which wraps a standard ListBox. The
                // click goes to that inner control's window.
                var list = popup.Controls.OfType<RALVONOListBox>().Single().Controls.OfType<ListBox>().Single();
                Rectangle third = list.GetItemRectangle(2);
                // Clicking the third item's rectangle selects index 2, updates the text and closes
                // the popup.
                Click(list, third.X + 5, third.Y + third.Height / 2);
                Application.DoEvents();

                Assert.Equal(2, combo.SelectedIndex);
                Assert.Equal("Three", combo.Text);
                Assert.False(combo.DroppedDown);
                Assert.Empty(Application.OpenForms.OfType<ComboBoxPopUpForm>());
            }
        }

        [Fact]
        public void ComboBoxShowsTheDisplayMemberOfAnItemAddedWithoutADataSource()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                // Items are added directly, with no DataSource, yet the text still comes from the
                // Name member of the item.
                var combo = new RALVONOComboBox { Location = new Point(20, 20), Width = 150, DisplayMember = "Name" };
                combo.Items.Add(new ListBoxItemData { Name = "First" });
                form.Controls.Add(combo);
                form.Show();
                Application.DoEvents();

                combo.SelectedIndex = 0;
                Assert.Equal("First", combo.Text);
            }
        }

        [Fact]
        public void WizardShowsTheStepAskedForInPlaceOfTheOverview()
        {
            using (var form = new Form { Size = new Size(700, 450) })
            {
                var wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl { Location = new Point(10, 10), Size = new Size(600, 350), Title = "Wizard" };
                var first = new VelmeTro.ApplicationWizard.StepPage { StepTitle = "Step one", StepNumber = 1 };
                var second = new VelmeTro.ApplicationWizard.StepPage { StepTitle = "Step two", StepNumber = 2 };
                wizard.AddPage(first);
                wizard.AddPage(second);
                form.Controls.Add(wizard);
                form.Show();
                Application.DoEvents();
                int changes = 0;
                wizard.StepChanged += (s, e) => changes++;
                // Pages are not parented until a step is shown.
                Assert.Null(first.Parent);

                wizard.ShowStep("Step one");
                Assert.Equal(1, changes);
                Assert.NotNull(first.Parent);
                Assert.Null(second.Parent);
                Assert.Same(first, wizard.GetNamedPage("Step one"));
                // Step titles must be unique: a second "Step one" is refused with
                // ArgumentException even with a new step number.
                Assert.Throws<ArgumentException>(() => wizard.AddPage(new VelmeTro.ApplicationWizard.StepPage { StepTitle = "Step one", StepNumber = 3 }));
            }
        }

        [Fact]
        public void TreeComboDropsItsTreeDownAndTakesTheNodeClicked()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var combo = new RALVONOTreeComboBox { Location = new Point(20, 20), Width = 200 };
                var root = combo.Nodes.Add("Root");
                root.Nodes.Add("Leaf");
                root.Expand();
                form.Controls.Add(combo);
                form.Show();
                Application.DoEvents();

                Click(combo, combo.Width - 8, combo.Height / 2);
                Application.DoEvents();
                var popup = Application.OpenForms.OfType<TreeComboBoxPopUpForm>().Single();
                var tree = popup.Controls.OfType<RALVONOTreeView>().Single().Controls.OfType<TreeView>().Single();
                Rectangle leaf = tree.Nodes[0].Nodes[0].Bounds;
                // The pointer is moved over the leaf first. The press that follows, with no
                // release, chooses the node and closes the popup.
                WindowsAPI.SendMessage(tree.Handle, WindowsAPI.WM_MOUSEMOVE, 0, Tools.MAKEWPARAM(leaf.X + 2, leaf.Y + 2));
                // the press alone picks the node and closes the popup
                WindowsAPI.SendMessage(tree.Handle, WM_LBUTTONDOWN, 1, Tools.MAKEWPARAM(leaf.X + 2, leaf.Y + 2));
                Application.DoEvents();

                Assert.Equal("Leaf", combo.SelectedNode.Text);
                Assert.Empty(Application.OpenForms.OfType<TreeComboBoxPopUpForm>());
            }
        }

        [Fact]
        public void GridKeepsATextPerCellAndRefusesCellsOutsideIt()
        {
            using (var form = new Form { Size = new Size(500, 400) })
            {
                var grid = new RALVONOGridControl { Location = new Point(10, 10), Size = new Size(400, 300) };
                form.Controls.Add(grid);
                form.Show();
                Application.DoEvents();
                // Two rows of two empty cells. AddRow then adds a third row whose first cell reads
                // "new", as the GetTextAt(2, 0) check shows.
                grid.CreateCells(2, 2, "");
                grid.AddRow("new");
                Assert.Equal(3, grid.RowNumber);

                Assert.True(grid.SetTextAt(1, 1, "b"));
                string text = null;
                Assert.True(grid.GetTextAt(1, 1, ref text));
                Assert.Equal("b", text);
                Assert.True(grid.GetTextAt(2, 0, ref text));
                Assert.Equal("new", text);
                // Row 5 does not exist, so SetTextAt returns false instead of throwing.
                Assert.False(grid.SetTextAt(5, 0, "x"));

                grid.RemoveLastRow();
                Assert.Equal(2, grid.RowNumber);
                // After the last row is removed, row 2 is out of range again and GetTextAt returns
                // false.
                Assert.False(grid.GetTextAt(2, 0, ref text));
            }
        }

        [Fact]
        public void CollapsibleSplitterHidesAndShowsItsControlFromTheGripUnlessDisabled()
        {
            using (var form = new Form { Size = new Size(400, 300) })
            {
                var gallery = new Panel { Dock = DockStyle.Bottom, Height = 80 };
                var splitter = new RALVONOCollapsibleSplitter { Dock = DockStyle.Bottom, ControlToHide = gallery, Height = 8 };
                form.Controls.Add(splitter);
                form.Controls.Add(gallery);
                form.Show();
                Application.DoEvents();
                // The grip sits in the middle of the splitter. Each click at (middle, 3) toggles
                // the hidden control.
                int middle = splitter.Width / 2;

                Click(splitter, middle, 3);
                Assert.True(splitter.IsCollapsed);
                Assert.False(gallery.Visible);

                Click(splitter, middle, 3);
                Assert.False(splitter.IsCollapsed);
                Assert.True(gallery.Visible);
                // Expanding gives the control back its height from before the collapse, 80.
                Assert.Equal(80, gallery.Height);

                // A disabled splitter ignores the grip click, so the gallery stays visible.
                splitter.State = SplitterState.Disabled;
                Click(splitter, middle, 3);
                Assert.True(gallery.Visible);
            }
        }

        [Fact]
        public void ControlPanelsCollapseTheirContainerAndFloatInTheirOwnWindowUntilClosed()
        {
            using (var form = new RALVONOForm { Size = new Size(500, 400) })
            {
                var container = new RALVONOControlPanelContainer { Location = new Point(10, 30), Size = new Size(230, 350) };
                var first = new RALVONOControlPanel { Text = "First", Size = new Size(210, 120), Location = new Point(5, 5) };
                var second = new RALVONOControlPanel { Text = "Second", Size = new Size(210, 100), Location = new Point(5, 130) };
                var floating = new RALVONOControlPanel { Text = "Floating", Size = new Size(200, 100), Location = new Point(260, 40) };
                container.Controls.Add(first);
                container.Controls.Add(second);
                form.Controls.Add(container);
                form.Controls.Add(floating);
                form.Show();
                Application.DoEvents();

                first.PanelState = ControlPanelState.Collapsed;
                Assert.True(first.Height < 120);
                // The second panel moves up by exactly what the first lost. If the first collapses
                // to height h, the second's top becomes 130 − (120 − h).
                Assert.Equal(130 - (120 - first.Height), second.Top);
                first.PanelState = ControlPanelState.Extended;
                Assert.Equal(120, first.Height);
                Assert.Equal(130, second.Top);

                floating.FloatPanel(form, false, new Point(300, 250));
                Application.DoEvents();
                // Floating moves the panel into a FloatingPanelForm of its own, which becomes its
                // parent.
                var window = Assert.IsType<FloatingPanelForm>(floating.Parent);
                Assert.True(floating.FloatingState);
                // Closing that window puts the panel back in the form it came from and clears
                // FloatingState.
                window.Close();
                Application.DoEvents();
                Assert.Same(form, floating.Parent);
                Assert.False(floating.FloatingState);
            }
        }

        [Fact]
        public void ControlPanelFloatedAsADialogReturnsToItsParentWhenTheDialogCloses()
        {
            using (var form = new RALVONOForm { Size = new Size(500, 400) })
            {
                var panel = new RALVONOControlPanel { Text = "Floating", Size = new Size(200, 100), Location = new Point(260, 40) };
                form.Controls.Add(panel);
                form.Show();
                Application.DoEvents();
                bool floatingWhileOpen = false;
                // Floating as a dialog blocks, so the timer action reads FloatingState and closes
                // the window from inside the modal loop.
                Later(100, () =>
                {
                    floatingWhileOpen = panel.FloatingState;
                    Application.OpenForms.OfType<FloatingPanelForm>().Single().Close();
                });

                // With true the call returns only after the dialog window has closed. By then the
                // panel is back in its form.
                panel.FloatPanel(form, true);
                Assert.True(floatingWhileOpen);
                Assert.Same(form, panel.Parent);
                Assert.False(panel.FloatingState);
            }
        }

        [Fact]
        public void PopupHelperCancelsOnEscapeUnlessAHandlerKeepsThePopupOpen()
        {
            using (var owner = new Form())
            using (var popup = new Form { FormBorderStyle = FormBorderStyle.None, Size = new Size(100, 80) })
            {
                owner.Show();
                var helper = new PopupWindowHelper();
                bool keepOpen = true;
                int cancels = 0, closes = 0;
                // Each cancel request is counted. Setting e.Cancel to keepOpen lets the handler
                // veto closing while keepOpen is true.
                helper.PopupCancel += (s, e) => { cancels++; e.Cancel = keepOpen; };
                helper.PopupClosed += (s, e) => closes++;
                helper.ShowPopup(owner, popup, new Point(50, 50));
                Application.DoEvents();

                // keybd_event is a public member of the helper. It injects key events with the key
                // code named in the test, Escape, and flag 2 on the second call.
                PopupWindowHelper.keybd_event(0x1B, 0, 0, 0);
                Assert.True(popup.Visible);
                keepOpen = false;
                PopupWindowHelper.keybd_event(0x1B, 0, 0x2, 0);
                Assert.True(popup.Visible);
                PopupWindowHelper.keybd_event(0x1B, 0, 0, 0);
                Application.DoEvents();

                // Two of the three key events raised PopupCancel. The popup stayed open while the
                // handler set Cancel and closed once, on the last event after keepOpen became
                // false.
                Assert.Equal(2, cancels);
                Assert.Equal(1, closes);
                Assert.False(popup.Visible);
            }
        }

        [Fact]
        public void GalleryNumbersItsThumbnailsAndSelectsTheNeighbourOfARemovedOne()
        {
            using (var form = new Form { Size = new Size(600, 300) })
            {
                // docked at the bottom as the viewer places it; the gallery sets its own height
                var gallery = new RALVONOGallery { Dock = DockStyle.Bottom };
                form.Controls.Add(gallery);
                form.Show();
                // Three thumbnails, named image0 to image2.
                var thumbs = Enumerable.Range(0, 3).Select(i => new RALVONOThumbnail { ImageName = "image" + i }).ToArray();
                foreach (var t in thumbs)
                    gallery.Thumbnails.Add(t);
                Application.DoEvents();
                Assert.Equal(new[] { 0, 1, 2 }, thumbs.Select(t => t.Index).ToArray());
                // Added in order, they are numbered 0, 1, 2, and the last one added is the
                // selection.
                Assert.Same(thumbs[2], gallery.SelectedItems[0]);

                gallery.Thumbnails.Remove(thumbs[2]);
                // Removing the selected thumbnail selects its neighbour, index 1.
                Assert.Same(thumbs[1], gallery.SelectedItems[0]);
                gallery.Thumbnails.Remove(thumbs[0]);
                Assert.Equal(0, thumbs[1].Index);
                // Removing the first renumbers the rest: thumbs[1] becomes index 0, and OldIndex
                // keeps its previous number, 1.
                Assert.Equal(1, thumbs[1].OldIndex);
            }
        }

        [Fact]
        public void WorkflowBarActivatesTheClickedItemButNotADisabledOne()
        {
            using (var form = new Form { Size = new Size(900, 200) })
            {
                var bar = new RALVONOWorkflowBar { Location = new Point(10, 10), Size = new Size(860, 90) };
                var items = new[] { "Setup", "Acquire", "Browse", "Process" }.Select(t => new WorkflowItem { Text = t }).ToArray();
                foreach (var item in items)
                    bar.WorkflowItems.Add(item);
                items[3].Disabled = true;
                form.Controls.Add(bar);
                form.Show();
                Application.DoEvents();
                int changes = 0;
                bar.WorkflowChanged += (s, e) => changes++;
                // The click point is the centre of the bounds of the item's click region. These
                // bounds come from the bar's own graphics, so they match the layout the bar drew.
                Func<WorkflowItem, Point> centre = item =>
                {
                    using (var g = bar.CreateGraphics())
                    {
                        RectangleF r = item.m_RegionClick.GetBounds(g);
                        return new Point((int)(r.X + r.Width / 2), (int)(r.Y + r.Height / 2));
                    }
                };

                Point browse = centre(items[2]);
                Click(bar, browse.X, browse.Y);
                Assert.Equal(2, bar.ActiveItem);
                Assert.Equal(1, changes);

                Point process = centre(items[3]);
                // Process is disabled, so the click changes neither the active item (still 2,
                // Browse) nor the change count.
                Click(bar, process.X, process.Y);
                Assert.Equal(2, bar.ActiveItem);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void RoundedPanelKeepsWhatItsPaintHandlersDraw()
        {
            using (var form = new Form { BackColor = Color.Black })
            using (var bitmap = new Bitmap(100, 60))
            {
                var panel = new RALVONOPanel { CornerStyle = RALVONOPanel.CornerStyles.Rounded, Size = bitmap.Size, BackColor = Color.White };
                panel.Paint += (s, e) => e.Graphics.FillRectangle(Brushes.Red, 40, 20, 20, 20);
                form.Controls.Add(panel);
                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                // The handler's red square covers (40..60, 20..40), so (50, 30) is red. The panel
                // keeps what its Paint handlers draw.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(50, 30).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 30).ToArgb());
                // The corner pixel outside the rounded shape shows the form's black background,
                // not the panel's white.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void WorkflowBarLaysOutTheItemsLeftAfterARemovalThroughTheList()
        {
            using (var bar = new RALVONOWorkflowBar { Size = new Size(860, 48) })
            {
                var items = new[] { "Acquire", "Browse", "Process" }.Select(t => new WorkflowItem { Text = t }).ToArray();
                bar.WorkflowItems.Add(items[0]);
                bar.WorkflowItems.Add(items[2]);
                // The connection point with two items is the baseline for the layout check.
                Point twoItems = bar.ConnectionPoint;
                bar.WorkflowItems.Insert(1, items[1]);
                Assert.NotEqual(twoItems, bar.ConnectionPoint);

                ((IList)bar.WorkflowItems).Remove(items[1]);
                // Removing through the non-generic IList interface still lays the bar out again,
                // so the connection point returns to its two-item value.
                Assert.Equal(twoItems, bar.ConnectionPoint);
            }
        }

        [Fact]
        public void ModeSelectorStartsWithTheFirstModeAndReportsThePreviousOneWhenCleared()
        {
            var selector = new ModeSelector();
            var changes = new ArrayList();
            selector.ModeChanged += (s, e) => changes.Add(e);
            var live = new AppDropDownCommand("Live");
            var timeLapse = new AppDropDownCommand("Time lapse");
            selector.AddMode(live);
            selector.AddMode(timeLapse);
            Assert.Equal(2, selector.Count);
            // Only the first AddMode raises ModeChanged, making Live the current mode. The second
            // one adds a mode without switching.
            Assert.Single(changes);
            Assert.Same(live, ((ModeChangedEventArgs)changes[0]).NewMode);

            // Clearing the modes raises one more change, from Live to null, and leaves the count
            // at zero.
            selector.RemoveAllModes();
            var cleared = (ModeChangedEventArgs)changes[1];
            Assert.Same(live, cleared.PreviousMode);
            Assert.Null(cleared.NewMode);
            Assert.Equal(0, selector.Count);
        }

        [Fact]
        public void FileExplorerListsFoldersAndOnlyTheFilesOfTheChosenTypes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "part014-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "b.jpg"), "");
            File.WriteAllText(Path.Combine(dir, "a.JPG"), "");
            File.WriteAllText(Path.Combine(dir, "c.txt"), "");
            try
            {
                var folder = new Shell32.ShellDispatch().NameSpace(dir).Self;
                // true and the ".jpg" filter list: files are matched by extension regardless of
                // case, and folders are listed separately.
                var jpegs = new FileExplorer(folder, true, new ArrayList { ".jpg" });
                jpegs.FileList.Sort();
                // Sorted, the two JPEGs come back as a.JPG then b.jpg. c.txt is left out.
                Assert.Equal(new[] { "a.JPG", "b.jpg" }, jpegs.FileList.Cast<FileData>().Select(f => f.Name).ToArray());
                Assert.Equal(new[] { "sub" }, jpegs.DirList.Cast<FileData>().Select(f => f.Name).ToArray());
                // The "*.*" filter takes all three files.
                Assert.Equal(3, new FileExplorer(folder, true, new ArrayList { "*.*" }).FileList.Count);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TextIsCutToTheWidthWithAnEllipsis()
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            using (var font = FontHelper.GetUnivers57Font(9, FontStyle.Regular))
            {
                string text = "A rather long image name.tif";
                int width = (int)g.MeasureString(text, font).Width;
                // One pixel wider than the measured text, nothing is cut.
                Assert.Equal(text, StringHelpers.TruncateString(text, width + 1, g, font));
                string cut = StringHelpers.TruncateString(text, width / 2, g, font);
                Assert.EndsWith("...", cut);
                Assert.StartsWith(cut.Substring(0, cut.Length - 3), text);
                Assert.True(g.MeasureString(cut, font).Width <= width / 2);
                // At a width of 1 px not even the ellipsis fits, so the result is an empty string.
                Assert.Equal("", StringHelpers.TruncateString(text, 1, g, font));
                Assert.Equal(StringAlignment.Far, StringHelpers.ConvertContentAlignmentToHorizontalStringAlignment(ContentAlignment.BottomRight));
                Assert.Equal(StringAlignment.Center, StringHelpers.ConvertContentAlignmentToVerticalStringAlignment(ContentAlignment.MiddleLeft));
            }
        }
    }
}
