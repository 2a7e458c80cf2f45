using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.LASMenuStripInternal;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A LAS MenuStrip allows the Microscope L application (LMD/RALVONO/LDS) to 
    /// replace the MenuStrip while still allowing them to build up their original
    /// menu solution.
    /// Since .Net3.5 windows rendering of buttons such as Minimize or Exit is 
    /// not supported. This class however allows manually adding those buttons
    /// to a MenuStrip. If the Minimize or Exit button is added, the Mouse down
    /// events handling is not done automatically. Use the provides events and 
    /// state properties to do so.
    /// By using a MenuStrip instead of the default RALVONO.net window, the LDA3 
    /// galery Menu will now work.
    /// 
    /// A LAS MenuStrip, however, does not limit the user from placing additional
    /// buttons or menus on the bar. Look and feel can be affected by any means.
    /// As long as condition above is not broken, custom features are at free 
    /// space.
    /// </summary>
    public class LasMenuStrip : MenuStrip
    {
        #region ApplicationDropdown
        /// <summary>
        /// This is null whenever UseApplicationDropdown is false; AddApplication,
        /// ClearApplicationList and ResetApplicationDropdown dereference it without checking.
        /// </summary>
        LasToolStripComboBox appDropdown;

        /// <summary>
        /// Dropdown height and item limit the dropdown had before any application was added.
        /// </summary>
        int appDropdownBaseHeight;
        int appDropdownBaseMaxItems;
        #endregion

        #region ExitButton
        ToolStripButton exitButton;
        #endregion

        #region minimizeButton
        /// <summary>
        /// After the button is removed this field still refers to the disposed button;
        /// SystemMenuEnabled avoids it by also checking UseMinimiseButton.
        /// </summary>
        ToolStripButton minimiseButton;
        #endregion

        #region Flags
        /// <summary>
        /// True if Application Dropdown belongs to menue bar
        /// </summary>
        bool useApplicationDropdown = false;

        /// <summary>
        /// True if Minimise Window Button belongs to menue bar
        /// </summary>
        bool useMinimiseButton = false;

        /// <summary>
        /// True if Close Window Button belongs to menue bar
        /// </summary>
        bool useExitButton = false;

        /// <summary>
        /// Flag to enable or disable menue bar application dropdown
        /// </summary>
        bool appDropDownEnabled = false;
        #endregion

        /// <summary>
        /// The starting look matches LasToolStripComboBox's background, so an inserted dropdown
        /// blends into the bar.
        /// </summary>
        public LasMenuStrip()
        {
            // Initially set background light-gray
            BackColor = Color.FromArgb(228, 228, 228);

            // Apply renderer that changes color and shape of buttons in case of mouse over events
            Renderer = new LASToolStripRenderer(new LasMenuStripColorTable());

            // smooth mouse over 
            DoubleBuffered = true;

            //initialy set menu strip padding to cover possible gap
            Padding = new System.Windows.Forms.Padding(-1, Padding.Top, Padding.Right, Padding.Bottom);


            // Only items added after construction are handled, which covers items added through
            // Items.Add and Items.Insert.
            ItemAdded += LasMenuStrip_ItemAdded;
        }

        void LasMenuStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            //turn off image margins for all dropdown menues of the menu strip
            if (e.Item is ToolStripMenuItem)
            {
                // The as-cast cannot fail after the type check; the DropDown cast assumes a
                // ToolStripMenuItem's dropdown is a ToolStripDropDownMenu, which WinForms creates
                // by default.
                ToolStripMenuItem tsmi = e.Item as ToolStripMenuItem;
 
                ((ToolStripDropDownMenu)tsmi.DropDown).ShowImageMargin = false;
            }        
        }

        #region Properties

        // ApplicationDropdown
        /// <summary>
        /// Flag to add or remove ApplicationDropdown from MenuStrip
        /// </summary>
        public bool UseApplicationDropdown
        {
            get { return useApplicationDropdown; }
            set
            {
                // Setting the value it already has does nothing, so a second true never adds a
                // second dropdown.
                if (useApplicationDropdown != value)
                {
                    // add or remove 
                    if (value)
                    {
                        // create instance of custom application dropdown and add it to the menu
                        appDropdown = new LasToolStripComboBox();
                        appDropdownBaseHeight = appDropdown.DropDownHeight;
                        appDropdownBaseMaxItems = appDropdown.MaxDropDownItems;
                        // Company, Product and the enabled flag may have been set before the
                        // dropdown existed, so the stored values are copied in here.
                        appDropdown.Company = company;
                        appDropdown.Product = product;
                        appDropdown.Enabled = appDropDownEnabled;
                        appDropdown.SelectedIndexChanged += appDropdown_SelectedIndexChanged;
                        // The dropdown is inserted at index 0 so it stays the leftmost item even
                        // when menus were added first.
                        Items.Insert(0, appDropdown);
                    }
                    else
                    {
                        // remove from menu and dispose
                        Items.Remove(appDropdown);
                        // The handler is detached before Dispose so that disposing the dropdown
                        // cannot trigger an application switch.
                        appDropdown.SelectedIndexChanged -= appDropdown_SelectedIndexChanged;
                        appDropdown.Dispose();
                        // Set to null so the null checks in Product, Company and
                        // ApplicationDropdownEnabled skip a disposed control.
                        appDropdown = null;
                    }

                    useApplicationDropdown = value;
                }
            }
        }

        // Minimise Button
        /// <summary>
        /// Flag to add or remove Minimise Windo Button from MenuStrip
        /// </summary>
        public bool UseMinimiseButton
        {
            get { return useMinimiseButton; }
            set
            {
                if (useMinimiseButton != value)
                {
                    if (value)
                    {
                        // create isntance of minimise button and add it to menu
                        minimiseButton = new ToolStripButton();
                        minimiseButton.Click += minimiseButton_Click;
                        // Right alignment lays out right-aligned items from the right edge, so the
                        // order in which Minimise and Exit are enabled decides which one sits
                        // outermost.
                        minimiseButton.Alignment = ToolStripItemAlignment.Right;
                        minimiseButton.Anchor = AnchorStyles.Right;
                        // The button shows only a text glyph; its look comes from
                        // LASToolStripRenderer.
                        minimiseButton.Text = "_";
                        Items.Add(minimiseButton);
                    }
                    else
                    {
                        // remove from menu and dispose
                        Items.Remove(minimiseButton);
                        minimiseButton.Click -= minimiseButton_Click;
                        minimiseButton.Dispose();
                    }

                    useMinimiseButton = value;
                }
            }
            
        }

        // Exit Button
        /// <summary>
        /// Flag to add or remove Exit Window Button from MenuStrip
        /// </summary>
        public bool UseExitButton
        {
            get { return useExitButton; }
            set
            {
                if (useExitButton != value)
                {
                    if (value)
                    {
                        // create instance of exit button and add it to menu
                        exitButton = new ToolStripButton();
                        exitButton.Click += exitButton_Click;
                        exitButton.Alignment = ToolStripItemAlignment.Right;
                        exitButton.Anchor = AnchorStyles.Right;
                        exitButton.Text = "X";
                        Items.Add(exitButton);
                    }
                    else
                    {
                        // remove from menu and dispose
                        Items.Remove(exitButton);
                        exitButton.Click -= exitButton_Click;
                        exitButton.Dispose();
                    }

                    useExitButton = value;
                }
            }
        }

        #region custom button states
        /// <summary>
        /// Finally sets state of minimise and exit button
        /// </summary>
        public bool SystemMenuEnabled
        {
            // Write-only setter; a button that is not currently in use is skipped, so disabling
            // does not carry over to a button added later.
            set
            {
                if (UseMinimiseButton && minimiseButton != null)
                {
                    // apply to Minimize button
                    minimiseButton.Enabled = value;
                }

                if (UseExitButton && exitButton != null)
                {
                    // apply to exit button
                    exitButton.Enabled = value;
                }
            }
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Event args to provide mouse down event of exit button
        /// </summary>
        public event CancelEventHandler Exiting;

        /// <summary>
        /// Event args to provide exit event of exit button
        /// </summary>
        public event EventHandler Exit;

        /// <summary>
        /// Event args to provide click event of minimise button
        /// </summary>
        public event EventHandler Minimise;

        #endregion 
        #region EventHandler

        /// <summary>
        /// Custom event handling of exit button click events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void exitButton_Click(object sender, EventArgs e)
        {
            // Exiting runs first and any subscriber can veto; Exit is raised only when no
            // subscriber set Cancel.
            if (Exiting != null)
            {
                // create cancel event args to provide disabling of exit event
                CancelEventArgs cancel = new CancelEventArgs(false);

                /* raise event */
                Exiting(sender, cancel);

                // In case of cancel exit the exit event is blocked
                if(cancel.Cancel)
                    return;
            }

            // raise event in case of raised mouse down event
            if (Exit != null)
            {
                // The strip never closes a window itself; a subscriber must act on Exit.
                Exit(sender, e);
            }
        }

        /// <summary>
        /// Custom event handling of minimise button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void minimiseButton_Click(object sender, EventArgs e)
        {
            // raise event
            if (Minimise != null)
            {
                // Minimising is left to subscribers as well; the strip only passes the click on.
                Minimise(sender, e);
            }
            
        }

        void appDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown is disabled at once so that a second selection cannot start another
            // switch while this one runs; the host has to enable it again.
            ApplicationDropdownEnabled = false;

            // switch to new application
            ApplicationDropdownItem item = appDropdown.SelectedItem as ApplicationDropdownItem;
            // Raises the item's Click through the explicit interface, the only way to reach it
            // from outside the item; a selection of -1 yields null and is ignored.
            if (item != null)
                ((IApplicationDropdownItem)item).OnClick(item, e);
        }
        #endregion

        /// <summary>
        /// Flag to enable or disable menue bar application dropdown
        /// </summary>
        public bool ApplicationDropdownEnabled
        {
            // The flag is kept even while no dropdown exists and is applied when
            // UseApplicationDropdown creates one.
            get { return appDropDownEnabled; }
            set
            {
                appDropDownEnabled = value;
                
                if (appDropdown != null)
                    appDropdown.Enabled = appDropDownEnabled;
            }
        }

        /// <summary>
        /// Sets the application dropdown to its original state,
        /// so no application is chosen.
        /// </summary>
        public void ResetApplicationDropdown()
        {
            // An index of -1 makes the combo box draw its empty state, which
            // DrawInitialTextWhenNoSelectedApp renders as the product name.
            appDropdown.SelectedIndex = -1;
        }

        /// <summary>
        /// Stored here as well so the value survives the dropdown being removed and created again.
        /// </summary>
        private string product = "";
        // the library name showen at the application selector, nx, lmd, lds
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                if (appDropdown != null)
                    appDropdown.Product = value;
            }
        }

        private string company = "";
        // the company name shown at the application selector, app "for" company
        public string Company
        {
            get { return company; }
            set
            {
                company = value;
                if (appDropdown != null)
                    appDropdown.Company = value;
            }
        }

        /// <summary>
        /// Adds a list of application dropdown items. 
        /// </summary>
        /// <param name="apps">The list of items to add.</param>
        public void AddApplication(ApplicationDropdownItem[] apps)
        {
            // Each icon's height is added to the dropdown height. The single-item overload adds 10
            // + 2 x height instead, so the two overloads grow the list by different amounts.
            foreach (ApplicationDropdownItem app in apps)
                // extend dropdown height to display additional application items
                appDropdown.DropDownHeight += app.Icon.Height;

            // extend amount of shown application items
            appDropdown.MaxDropDownItems += apps.Length;

            // add items to dropdown
            appDropdown.Items.AddRange(apps);
        }

        /// <summary>
        /// Adds a single application dropdown item. 
        /// </summary>
        /// <param name="app">The item to add.</param>
        public void AddApplication(ApplicationDropdownItem app)
        {
            // extend amount of shown application items
            appDropdown.MaxDropDownItems += 1;

            // extend dropdown height to display additional application items
            appDropdown.DropDownHeight += 10 + app.Icon.Height*2;

            // add item to dropdown
            appDropdown.Items.Add(app);
        }

        /// <summary>
        /// Clears the items of application dropdown
        /// </summary>
        public void ClearApplicationList()
        {
            // The items are cleared and the DropDownHeight and MaxDropDownItems added by
            // AddApplication are returned to their starting values.
            appDropdown.Items.Clear();
            appDropdown.DropDownHeight = appDropdownBaseHeight;
            appDropdown.MaxDropDownItems = appDropdownBaseMaxItems;
        }

    }

    #region custom color table for menue bar
    /// <summary>
    /// This class handles the border and the menu item background of dropdown items.
    /// It handles the border and menu background of the menu itself
    /// </summary>
    class LasMenuStripColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// B07 is the highlight for hovered, pressed and selected states; B09 is the dropdown
        /// background, border and image margin colour.
        /// </summary>
        private Color B07 = Color.FromArgb(166, 68, 41);
        private Color B09 = Color.FromArgb(229, 228, 220);

        // Why do there thousand separate states for on mouse over, pressed, highlighted, gradiant, ... ? 
        // can there not be one which delivers the same color for all those stated (like it actually should)?

        public override Color ButtonSelectedHighlight
        {
            // Every selected, pressed and gradient stage returns the same colour, so hover and
            // press show a flat fill with no gradient.
            get { return B07; }
        }

        public override Color ButtonPressedGradientBegin
        {
            get { return B07; }
        }

        public override Color ButtonPressedGradientEnd
        {
            get { return B07; }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get { return B07; }
        }

        public override Color ButtonSelectedGradientBegin
        {
            get { return B07; }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get { return B07; }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get { return B07; }
        }

        public override Color ButtonPressedHighlight
        {
            get { return B07; }
        }

        public override Color MenuItemSelected
        {
            get { return B07; }
        }

        /// <summary>
        /// determines the menu border for dropdown menues. 
        /// </summary>
        public override Color MenuItemBorder
        {
            get
            {
                return B09;
            }
        }

        /// <summary>
        /// determines the menu background color for the rest of the dropdown menu. 
        /// </summary>
        public override Color ToolStripDropDownBackground
        {
            get
            {
                return B09;
            }
        }

        public override Color ToolStripBorder
        {
            get { return B07; }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get { return B07; }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get { return B07; }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get { return B07; }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get { return B07; }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get { return B07; }
            
        }

        /// <summary>
        /// This has to be the same as the bar background color. Beginning is the backround right to the drop down menue menores, like save as, toggle size, modalities, TOGGLE FULLSCREEN...) that otherwise remains transparant
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            // All three image margin stages use the dropdown background colour, so the margin
            // strip does not stand out even where ShowImageMargin is left on.
            get
            {
                return B09;
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return B09;
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return B09;
            }
        }

    }
    #endregion

    #region custom renderer for menue bar drop down items
    class LASToolStripRenderer : ToolStripProfessionalRenderer
    {
        public LASToolStripRenderer()
            : base()
        {

        }

        public LASToolStripRenderer(LasMenuStripColorTable table)
            : base(table)
        {
        }

        /// <summary>
        /// Text on hovered or pressed items becomes white so it can be read against the B07
        /// highlight fill.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            //this draws the text of each menu item unnecessarily three times, though this is the most convenient place to insert redraw
            
            if (e.Item.Selected || e.Item.Pressed)
                e.TextColor = Color.White;

            base.OnRenderItemText(e);
        }

    }
    #endregion 
}
