/*
 * Acts as the view for an annotation and calibration side panel in a WinForms host. It turns user
 * actions on an AnnotationViewCtrl into typed events, and exposes properties through which a
 * listener pushes state back into the controls. Initialise builds the control, fills its combo
 * boxes and wires the handlers; Activate then adds a tab page and its collapsible panels to the
 * host GUI; Deactivate removes them again. The shared bIgnoreEvents flag keeps programmatic writes
 * from echoing back out as user events. Numeric text goes through SafeConvertStringToDouble, which
 * turns anything unparsable into 0, and option enums map to fixed combo-box positions.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.Globalization;
using System.IO;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework;
using VelmeTro.Framework.ExtensionMethods;
using VelmeTro.GUI;
using VelmeTro.SubControls;


namespace VelmeTro.Framework
{
	/// <summary>
	/// Works in two directions. Control events are re-raised as the public events declared below,
	/// and properties write values into the controls while bIgnoreEvents is set so that those
	/// writes stay silent. Initialise must run before Activate, and Activate before Deactivate,
	/// because each step uses fields the one before it sets.
	/// </summary>
	public class AnnotationView : BaseView, IAnnotationView
	{
	    /// <summary>
	    /// Holds the pixel count set through CalibrationRulerPixelCount. It is kept here rather
	    /// than on a control, and each assignment raises OnCalibrationRulerPixelCountChanged.
	    /// </summary>
	    private int _calibrationRulerPixelCount;

		//--- Trace switcher to control logging
		private readonly TraceSwitch _traceSwitcher = new TraceSwitch("AnnotationView", "The Alrinor 'AnnotationView' Tracer");
		/// <summary>
		/// Created in InitDataMember from the constructors. SetupStrings depends on it, so it must
		/// exist before Initialise runs.
		/// </summary>
		private ResourceManager _resourceManager = null;

        /// <summary>
        /// Created in Activate and removed again in Deactivate. Before the first Activate it is
        /// null, so Deactivate cannot run first.
        /// </summary>
        private RALVONOTabPageImaging _annotationTabPage;
        private string _annotationTabPageName;
        /// <summary>
        /// Wraps _annotationTabPage for the host's tab page manager. Activate registers it and
        /// Deactivate unregisters it, and its activated and deactivated events drive the
        /// calibration mode and scale bar unit refresh.
        /// </summary>
        private AnnotationTabPageProvider _annotationTabPageProvider;
        /// <summary>
        /// Read from resources in SetupStrings. Deactivate passes it when removing the calibration
        /// panel.
        /// </summary>
        private string _calibrationTabPageName;
        private AnnotationViewCtrl _annotationControl;
        /// <summary>
        /// Suppression flag shared by every handler that checks it. Property setters set it to
        /// true, change a control, then set it back to false, so the control's change event does
        /// not fire the matching public event back at whoever set the value. The setters reset it
        /// to false unconditionally rather than restoring an earlier value.
        /// </summary>
        private bool bIgnoreEvents;
        /// <summary>
        /// These strings are the localized display texts loaded by SetupStrings. They serve as
        /// combo-box item texts and as the text form used by the *ToString and Set*FromString
        /// methods.
        /// </summary>
        private string strCalibrationModeManual;
        private string strCalibrationModeStored;
        private string strScaleBarEndStyleLong;
        private string strScaleBarEndStyleMedium;
        private string strScaleBarEndStyleNone;
        private string strScaleBarEndStyleShort;
        private string strScaleBarLengthModeDefault;
        private string strScaleBarLengthModeUserDefined;
        /// <summary>
        /// Written only through the private ActiveTabPage setter. The tab page provider handlers
        /// set it to Annotation on activation and to None on deactivation.
        /// </summary>
        private AnnotationTabPage _activeTabPage;
        /// <summary>
        /// Backing field for CalibrationMode. Its setter also enables or disables the annotation
        /// panels.
        /// </summary>
        private CalibrationModeOption _calibrationMode;

        #region Constructor(s)

        /// <summary>
        /// Only creates the resource manager. Building the control and wiring its events waits for
        /// Initialise.
        /// </summary>
        public AnnotationView() : base()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.AnnotationView()");
            IxleNor.Trace(_traceSwitcher.TraceVerbose, @"$Header: /LAS 2.1 R2 dev/RALVONO/Views/AnnotationView/AnnotationView.cs 19    17/03/05 11:17 devuser $");

			#region Parameter checking

			#endregion Parameter checking
					
			csName = "AnnotationView";

            //--- Initialise members
            InitDataMember();

			IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.AnnotationView()");
		}

		/// <summary>
		/// plgParameter appears only in the trace output. Otherwise this constructor does the same
		/// work as the parameterless one.
		/// </summary>
		public AnnotationView(PluginParamBase plgParameter)
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.AnnotationView( aryAdditionalParameter({0}) )", plgParameter);
            IxleNor.Trace(_traceSwitcher.TraceVerbose, @"$Header: /LAS 2.1 R2 dev/RALVONO/Views/AnnotationView/AnnotationView.cs 19    17/03/05 11:17 devuser $");

			#region Parameter checking

			#endregion Parameter checking
					
			csName = "AnnotationView";

            //--- Initialise members
            InitDataMember();

			IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.AnnotationView(...)");
		}
        #endregion constructors

        #region Static Methods

        /// <summary>
        /// An immutable pair holding a number and a text, passed around as a PluginParamBase.
        /// Nothing in this class reads its values.
        /// </summary>
        protected class AnnotationViewParameter : PluginParamBase
        {
            private readonly int theDemoNumber;
            private readonly string theDemoString;

            public AnnotationViewParameter(int demoNumber, string csDemoText)
            {
                theDemoNumber = demoNumber;
                theDemoString = csDemoText;
            }

            public int DemoNumber
            {
                get { return theDemoNumber; }
            }

            public string DemoString
            {
                get { return theDemoString; }
            }
        }

        /// <summary>
        /// Static factory that wraps the two values in an AnnotationViewParameter. It lets callers
        /// obtain a parameter object without seeing the nested protected type.
        /// </summary>
        public static PluginParamBase GetParameterObject(int demoNumber, string csDemoText)
        {
            return new AnnotationViewParameter(demoNumber, csDemoText);
        }

        #endregion Static Methods

        #region IAnnotationView

		public override void Destroy()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.Destroy()");

			base.Destroy();		
			
			IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.Destroy()");
		}

		/// <summary>
		/// Builds the control and wires it. SetupStrings has to come first because the end-style
		/// combo box items and the tab page names come from those strings. Each combo box gets its
		/// items and default selection before its SelectedIndexChanged handler is attached, except
		/// for the end-style box, whose handler is attached first. Any exception is traced and
		/// rethrown, leaving whatever wiring had finished in place.
		/// </summary>
		public override void Initialise() 
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.Initialise()");

			base.Initialise();

		    try
		    {
                SetupStrings();

                _annotationControl = new AnnotationViewCtrl();

                if (_annotationControl != null)
                {
                    // This call also wires the font and colour buttons, not only the end-style
                    // list. Its handler is attached before the default selection is made, so
                    // setting Long can reach OnScaleBarEndStyleSelected if a listener is already
                    // subscribed at that point.
                    InitializeScaleBarEndStyleComboBox();
                    InitializeLineStyleComboBox();

                    //special handling for line width numeric up down becouse the property 'value' is interpreted as decimal instead of integer
                    _annotationControl.LineWidthNumericUpDown.Value = _annotationControl.LineWidthNumericUpDown.Value; // this invokes the Set method in order to use the private member
                    // Subscribing after the self-assignment above means that assignment cannot
                    // raise OnlineWidthChanged.
                    _annotationControl.LineWidthNumericUpDown.ValueChanged += LineWidthNumericUpDown_ValueChanged;

                    // event handlers for font/text
                    _annotationControl.FontTransparentCheckBox.CheckedChanged += FontTransparentCheckBox_CheckedChanged;

                    // event handlers for actions
                    _annotationControl.ActionsHideCheckBox.CheckedChanged += ActionsHideCheckBox_CheckedChanged;
                    _annotationControl.ActionsClearButton.Click += ActionsClearButton_Click;

                    // event handlers for calibration
                    InitializeUnitsComboBoxItems();
                    // The items must already be present for this index to be valid; index 1 is
                    // Micron. The scale bar label is set to match. Both happen before the
                    // SelectedIndexChanged handler is attached, so no OnCalibrationUnitsChanged is
                    // raised during setup.
                    _annotationControl.CalUnitsComboBox.SelectedIndex = ComboBoxIndexFromUnitsOption(UnitOption.Micron);
                    _annotationControl.ScaleBarUnitsLabel.Text = AbbreviatedStringFromUnitOption(UnitOption.Micron);
                    _annotationControl.CalUnitsComboBox.SelectedIndexChanged += CalUnitsComboBox_SelectedIndexChanged;

                    // Focusing the length box, not typing into it, is what raises
                    // OnInitiateManualCalibration.
                    _annotationControl.CalLengthTextBox.GotFocus += CalLengthTextBox_GotFocus;
                    _annotationControl.CalLengthTextBox.TextChanged += CalLengthTextBox_TextChanged;
                    _annotationControl.CalLengthTextBox.KeyPress += CalLengthTextBox_KeyPress;

                    _annotationControl._calibrationCancelButton.Click += _calibrationCancelButton_Click;

                    _annotationControl.CalApplyButton.Click += CalApplyButton_Click;

                    // The image and scale bar subscriptions come last. Every control they touch
                    // already exists by this point, and none of them needs a default value set
                    // beforehand.
                    SubscribeImageControlEvents();

                    SubscribeScalebarEvents();
                }
		    }
		    catch (Exception exc)
		    {         
		        // The trace is written unconditionally, whatever the switch level, before the
		        // exception is rethrown to the caller.
		        IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
		        throw;
		    }

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.Initialise()");
		}

        /// <summary>
        /// Subscribed only while the annotation tab page is active. Switching thumbnails re-reads
        /// the unit label from the new image's stored calibration.
        /// </summary>
        void ImageGallery_ActiveThumbnailChanged(object sender, EventArgs e)
        {
            SetScalebarUnit();    
        }

        /// <summary>
        /// Keystroke filter for the calibration length box. Digits, the current culture's decimal
        /// and group separators, and backspace (character code 8) pass through; every other key is
        /// marked handled and never reaches the text. The comparison is made on a one-character
        /// string, so a separator longer than one character never matches and stays blocked. Pasted
        /// text does not go through this filter, which is why the TextChanged handler still parses
        /// the text defensively.
        /// </summary>
        private void CalLengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string decSep = nfi.NumberDecimalSeparator;
            string grpSep = nfi.NumberGroupSeparator;

            string c = e.KeyChar.ToString();

            if (Char.IsDigit(e.KeyChar) || (c.Equals(decSep)))
                return;

            if (c.Equals(grpSep))
                return;

            if (e.KeyChar == 8)
                return;

            //--- discard invald input ---
            e.Handled = true;            
        }

        /// <summary>
        /// Wires the scale bar, burn and arrow-label controls. TextSubmitted and LostFocus on the
        /// user length box end in the same handler.
        /// </summary>
        private void SubscribeScalebarEvents()
        {
            _annotationControl.ScaleBarShowCheckBox.CheckedChanged += ScaleBarShowCheckBox_CheckedChanged;

            _annotationControl.ScaleBarUserDefLengthCheckBox.CheckedChanged += ScaleBarUserDefLengthCheckBox_CheckedChanged;
            
            _annotationControl.ScaleBarUserDefLengthTextBox.LostFocus += ScaleBarUserDefLengthTextBox_LostFocus;
            
            _annotationControl.ScaleBarUserDefLengthTextBox.TextSubmitted += ScaleBarUserDefLengthTextBox_TextSubmitted;

            _annotationControl.ActionsBurnButton.Click += ActionsBurnButton_Click;

            _annotationControl.ArrowLineLabelTextBox.TextChanged += ArrowLineLabelTextBox_TextChanged;
        }

         /// <summary>
         /// Hooks the image information checkboxes and the description text box. The image name
         /// text box is not subscribed, so edits to it raise no event.
         /// </summary>
         private void SubscribeImageControlEvents()
         {
             // event handler for image
             _annotationControl.ImageDateCheckBox.CheckedChanged += ImageDateCheckBox_CheckedChanged;
             _annotationControl.ImageDescCheckBox.CheckedChanged += ImageDescCheckBox_CheckedChanged;
             _annotationControl.ImageNameCheckBox.CheckedChanged += ImageNameCheckBox_CheckedChanged;
             _annotationControl.ImageTimeCheckBox.CheckedChanged += ImageTimeCheckBox_CheckedChanged;
             _annotationControl.ImageDescTextBox.TextChanged += ImageDescTextBox_TextChanged;
         }

         /// <summary>
         /// The list position of each entry is the numeric value of its LineDrawMode, because both
         /// conversion helpers are plain casts. Each Insert only works while that value is no
         /// larger than the current item count. LineOnly is selected before the
         /// SelectedIndexChanged handler is attached, so setup raises no LineDrawModeChanged.
         /// </summary>
         private void InitializeLineStyleComboBox()
        {
            _annotationControl.LineShowCheckBox.CheckedChanged += LineShowCheckBox_CheckedChanged;
            _annotationControl.LineStyleComboBox.Items.Clear();
            InsertLineDrawModeIntoComboBox(_annotationControl.LineStyleComboBox, LineDrawMode.Edit);
            InsertLineDrawModeIntoComboBox(_annotationControl.LineStyleComboBox, LineDrawMode.LineOnly);
            InsertLineDrawModeIntoComboBox(_annotationControl.LineStyleComboBox, LineDrawMode.LineWithArrow);
            InsertLineDrawModeIntoComboBox(_annotationControl.LineStyleComboBox, LineDrawMode.DistanceLine);
            InsertLineDrawModeIntoComboBox(_annotationControl.LineStyleComboBox, LineDrawMode.FreehandLine);
            _annotationControl.LineStyleComboBox.SelectedIndex = ComboBoxIndexFromLineDrawModeOption(LineDrawMode.LineOnly);
            _annotationControl.LineStyleComboBox.SelectedIndexChanged += LineStyleComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Items are inserted at positions 0 to 3 for None, Short, Medium and Long in that order,
        /// so each insert appends. Long, at position 3, ends up selected. The item texts come from
        /// SetupStrings.
        /// </summary>
        private void InitializeScaleBarEndStyleComboBox()
        {
            _annotationControl.ScaleBarEndStyleComboBox.SelectedIndexChanged += ScaleBarEndStyleComboBox_SelectedIndexChanged;

            // event handlers for font/text
            _annotationControl.FontSelectButton.Click += FontSelectButton_Click;
            _annotationControl.LineColourSelectLabel.Click += LineColourSelectLabel_Click;
            _annotationControl.FontTextColourSelectLabel.Click += FontTextColourSelectLabel_Click;
            _annotationControl.FontBackColourSelectLabel.Click += FontBackColourSelectLabel_Click;

            _annotationControl.ScaleBarEndStyleComboBox.Items.Clear();
            _annotationControl.ScaleBarEndStyleComboBox.Items.Insert(ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption.None), StringFromScaleBarEndStyleOption(ScaleBarEndStyleOption.None));
            _annotationControl.ScaleBarEndStyleComboBox.Items.Insert(ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Short), StringFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Short));
            _annotationControl.ScaleBarEndStyleComboBox.Items.Insert(ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Medium), StringFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Medium));
            _annotationControl.ScaleBarEndStyleComboBox.Items.Insert(ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Long), StringFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Long));
            _annotationControl.ScaleBarEndStyleComboBox.SelectedIndex = ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption.Long);
        }

        /// <summary>
        /// The insert order matches the indexes from ComboBoxIndexFromUnitsOption (Nanometer 0
        /// through Mil 6), so each insert appends. The item text is the LengthUnit's localized
        /// name.
        /// </summary>
        private void InitializeUnitsComboBoxItems()
        {
            _annotationControl.CalUnitsComboBox.Items.Clear();
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Nanometer);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Micron);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Millimeter);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Centimeter);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Meter);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Inch);
            InsertUnitsIntoComboBox(_annotationControl.CalUnitsComboBox, UnitOption.Mil);
        }

		public override void SelfTest()
		{            
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.SelfTest()");			
			
			IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.SelfTest()");		
		}
		
		/// <summary>
		/// Undoes Activate: it removes the six panels and the tab page, detaches from the
		/// provider's events and unregisters the provider. It relies on _annotationTabPage and
		/// _annotationTabPageProvider having been set by Activate.
		/// </summary>
		public override void Deactivate()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.Deactivate()");			
			
            IGUIManager gui = theFramework.GUIManager;
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.InformationPanel);
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.ScaleBarPanel);
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.LinePanel);
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.FontPanel);
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.ActionsPanel);
            // The calibration panel is removed using _calibrationTabPageName, while Activate adds
            // it under _annotationTabPageName.
            gui.RemoveCollapsiblePanel(WorkflowTopic.Application, _calibrationTabPageName, _annotationControl.CalibrationPanel);

            gui.RemoveTabPage(WorkflowTopic.Application, _annotationTabPage);

            _annotationTabPageProvider.TabPageActivated -= annotationTabPageProvider_OnTabPageActivated;
            _annotationTabPageProvider.TabPageDeactivated -= annotationTabPageProvider_OnTabPageDeactivated;
            gui.TabPageManager.Unregister(_annotationTabPageProvider);

            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.Deactivate()");
        }		
		
		/// <summary>
		/// Creates a new tab page and provider on every call, so each Activate should be paired
		/// with a Deactivate before the next one. The annotation panels take positions 0 to 4 and
		/// the calibration panel takes 5.
		/// </summary>
		public override void Activate()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.Activate()");					

            // create tab page
			IGUIManager gui = theFramework.GUIManager;			
			_annotationTabPage = new RALVONOTabPageImaging(_annotationTabPageName);
			gui.AddTabPage(WorkflowTopic.Application, _annotationTabPage);
            // F1 help on the page is routed to _annotationTabPage_RALVONOHelpRequested.
            _annotationTabPage.RALVONOHelpRequested += _annotationTabPage_RALVONOHelpRequested;

            // register TabPageProvider
            _annotationTabPageProvider = new AnnotationTabPageProvider(_annotationTabPage);
            // After registration, the provider's activated and deactivated events drive the
            // gallery subscription, ActiveTabPage and the calibration mode reset.
            gui.TabPageManager.Register(_annotationTabPageProvider);
            _annotationTabPageProvider.TabPageActivated += annotationTabPageProvider_OnTabPageActivated;
            _annotationTabPageProvider.TabPageDeactivated += annotationTabPageProvider_OnTabPageDeactivated;

		    // add annotation panels to tab page
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.InformationPanel, 0);
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.ScaleBarPanel, 1);
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.LinePanel, 2);
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.FontPanel, 3);
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.ActionsPanel, 4);

            // add calibration panel
            gui.AddCollapsiblePanel(WorkflowTopic.Application, _annotationTabPageName, _annotationControl.CalibrationPanel, 5);            
            						
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.Activate()");					
		}
		
		/// <summary>
		/// Always returns null. The panels reach the host through AddCollapsiblePanel in Activate,
		/// not through this method.
		/// </summary>
		public override Control GetControl()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.GetControl()");			
			
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.GetControl() return:");
			return null;
		}	


        /// <summary>
        /// Maps the selected position back to an end style. For example, index 2 becomes Medium,
        /// and -1 (no selection) becomes None. Senders that are not a RALVONOComboBox are ignored.
        /// </summary>
        private void ScaleBarEndStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {      
            if (!bIgnoreEvents)
            {
                RALVONOComboBox cb = sender as RALVONOComboBox;

                if (cb != null)
                {
                    if (OnScaleBarEndStyleSelected != null)
                    {
                        CustomScaleBarEndStyleOptionEventArgs args = new CustomScaleBarEndStyleOptionEventArgs(ScaleBarEndStyleOptionFromComboBoxIndex(cb.SelectedIndex));
                        OnScaleBarEndStyleSelected.Invoke(sender, args);
                    }
                }
            }
       }

      	/// <summary>
      	/// Unlike most handlers here, this one does not check bIgnoreEvents, so OnSelectFont is
      	/// raised on every click.
      	/// </summary>
      	private void FontSelectButton_Click(object sender, EventArgs e)
        {            
            if (OnSelectFont != null)
            {
                OnSelectFont.Invoke(sender, e);
            }
   	    }

        private void LineColourSelectLabel_Click(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                if (OnSelectLineColor != null)
                {
                    OnSelectLineColor.Invoke(sender, e);
                }
            }
        }

        private void FontTextColourSelectLabel_Click(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                if (OnSelectTextColor != null)
                {
                    OnSelectTextColor.Invoke(sender, e);
                }
            }
        }

        /// <summary>
        /// Raises OnSelectTextBackColor with a null sender and null args. Subscribers cannot use
        /// either parameter to tell where the call came from.
        /// </summary>
        private void FontBackColourSelectLabel_Click(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                if (OnSelectTextBackColor != null)
                {
                    OnSelectTextBackColor.Invoke(null, null);
                }
            }
        }

        /// <summary>
        /// Forwards the new checked state of the line-visibility box as a CustomBooleanEventArgs.
        /// </summary>
        private void LineShowCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                RALVONOCheckBox cb = sender as RALVONOCheckBox;

                if (cb != null)
                {
                    if (LineDisplaySelectedChanged != null)
                    {
                        CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                        LineDisplaySelectedChanged.Invoke(sender, args);
                    }
                }
            }
        }

        /// <summary>
        /// The sender is cast directly rather than with 'as', so this handler assumes it is only
        /// attached to a RALVONOComboBox. The position is converted to a LineDrawMode by a plain
        /// cast.
        /// </summary>
        private void LineStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                if (LineDrawModeChanged != null)
                {
                    CustomLineDrawModeOptionEventArgs args = new CustomLineDrawModeOptionEventArgs(LineDrawModeOptionFromComboBoxIndex(((RALVONOComboBox)sender).SelectedIndex));
                    LineDrawModeChanged.Invoke(sender, args);
                }
            }
        }

        /// <summary>
        /// The NumericUpDown's decimal Value is passed on as-is in a CustomDecimalEventArgs. Any
        /// rounding to whole widths is left to subscribers.
        /// </summary>
        private void LineWidthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                RALVONONumericUpDown nud = sender as RALVONONumericUpDown;

                if (nud != null)
                {
                    if (OnlineWidthChanged != null)
                    {
                        CustomDecimalEventArgs args = new CustomDecimalEventArgs(nud.Value);
                        OnlineWidthChanged.Invoke(sender, args);
                    }
                }
            }
        }

        private void FontTransparentCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                RALVONOCheckBox cb = sender as RALVONOCheckBox;

                if (cb != null)
                {
                    if (OnFontTransparentChanged != null)
                    {
                        CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                        OnFontTransparentChanged.Invoke(sender, args);
                    }
                }
            }
        }

        private void ActionsHideCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                RALVONOCheckBox cb = sender as RALVONOCheckBox;

                if (cb != null)
                {
                    if (OnAnnotationHiddenChanged != null)
                    {
                        CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                        OnAnnotationHiddenChanged.Invoke(sender, args);
                    }
                }
            }
        }	

        /// <summary>
        /// No bIgnoreEvents check here; a button click is always user-driven.
        /// </summary>
        private void ActionsClearButton_Click(object sender, EventArgs e)
        {
            if (OnAnnotationClearEventHandler != null)
            {
                OnAnnotationClearEventHandler.Invoke(sender, e);
            }
        }


        /// <summary>
        /// Converts the chosen position to a unit; for example, index 4 gives Meter. The scale bar
        /// unit label shows that unit's abbreviation before listeners hear of the change.
        /// SetScalebarUnit can later overwrite the label from the image's stored calibration.
        /// </summary>
        private void CalUnitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bIgnoreEvents)
            {
                return;
            }

            RALVONOComboBox cb = sender as RALVONOComboBox;
            if (cb == null)
            {
                return;
            }

            UnitOption newUnitOption = UnitsOptionFromComboBoxIndex(cb.SelectedIndex);

            _annotationControl.ScaleBarUnitsLabel.Text = AbbreviatedStringFromUnitOption(newUnitOption);

            if (OnCalibrationUnitsChanged != null)
            {
                CustomUnitOptionEventArgs args = new CustomUnitOptionEventArgs(newUnitOption);
                OnCalibrationUnitsChanged.Invoke(sender, args);
            }
        }

        /// <summary>
        /// Focusing the length box is the signal that starts a manual calibration. Focus events do
        /// not check bIgnoreEvents.
        /// </summary>
        private void CalLengthTextBox_GotFocus(object sender, EventArgs e)
        {
            RaiseInitiateManualCalibration();
        }

        /// <summary>
        /// Covers the five annotation panels only. The calibration panel has its own switches in
        /// SetCalibrationPanelEnabled and EnableCalibrationModeSelection.
        /// </summary>
        private void SetPanelEnabled(bool value)
        {
            _annotationControl.ScaleBarPanel.Enabled = value;
            _annotationControl.InformationPanel.Enabled = value;
            _annotationControl.LinePanel.Enabled = value;
            _annotationControl.FontPanel.Enabled = value;
            _annotationControl.ActionsPanel.Enabled = value;
        }


        /// <summary>
        /// CalLengthTextBox_TextChanged()
        /// Handler for TextChanged event for the calibration length text box.
        /// </summary>
        private void CalLengthTextBox_TextChanged(object sender, EventArgs e)
        {
            if (bIgnoreEvents)
            {
                return;
            }

            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // SafeConvertStringToDouble returns 0 for empty, malformed or overflowing text.
                // For example, clearing the box gives 0, and "1.2.3" with a '.' separator also
                // gives 0. Both disable Apply and raise nothing.
                double enteredValue = SafeConvertStringToDouble(tb.Text);                
                if (enteredValue == 0)
                {
                    // default to zero if an exception.
                    _annotationControl.CalApplyButton.Enabled = false;
                    return;
                }

                // Any non-zero value enables Apply here. EnableApplyButtonIfPossible, by contrast,
                // requires a value above zero.
                _annotationControl.CalApplyButton.Enabled = true;

                if (OnCalibrationRulerLengthChanged != null)
                {
                    CustomDoubleEventArgs args = new CustomDoubleEventArgs(enteredValue);
                    OnCalibrationRulerLengthChanged.Invoke(sender, args);
                }
            }
        }

      	private void _calibrationCancelButton_Click(object sender, EventArgs e)
        {
            RaiseCancelManualCalibration();
        }

        /// <summary>
        /// Manual mode enables Apply. Any other mode clears the length text and disables Apply.
        /// Clearing the text runs CalLengthTextBox_TextChanged, because bIgnoreEvents is false
        /// here; that handler parses "" as 0 and leaves Apply disabled. The mode is then stored and
        /// broadcast through RaiseCalibrationModeChanged.
        /// </summary>
        public void SetCalibrationMode(CalibrationModeOption mode)
        {
            if (mode == CalibrationModeOption.Manual)
            {
                _annotationControl.CalApplyButton.Enabled = true;
            }
            else
            {
                _annotationControl.CalLengthTextBox.Text = string.Empty;
                _annotationControl.CalApplyButton.Enabled = false;
            }

            RaiseCalibrationModeChanged(mode);
        }

        public event EventHandler OnInitiateManualCalibration;

        /// <summary>
        /// The delegate is copied to a local before the null check. An unsubscribe between the
        /// check and the call then cannot leave a null delegate to invoke.
        /// </summary>
        private void RaiseInitiateManualCalibration()
        {
            EventHandler eh = OnInitiateManualCalibration;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        public event EventHandler OnCancelManualCalibration;

        private void RaiseCancelManualCalibration()
        {
            EventHandler eh = OnCancelManualCalibration;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Storing the mode through the CalibrationMode property also switches the annotation
        /// panels: Manual disables them and any other mode enables them. The event args carry the
        /// stored mode.
        /// </summary>
        private void RaiseCalibrationModeChanged(CalibrationModeOption mode)
        {
            EventHandler<CustomEventArgs> eh = OnCalibrationModeChanged;
            this.CalibrationMode = mode;
            if (eh != null)
            {
                CustomEventArgs args = new CustomEventArgs(this.CalibrationMode);
                eh(this, args);
            }
        }

        public event EventHandler<CustomUnitOptionEventArgs> OnCalibrationUnitsChanged;

        public event EventHandler<CustomIntegerEventArgs> OnCalibrationRulerPixelCountChanged;

        public event EventHandler<CustomDoubleEventArgs> OnCalibrationRulerLengthChanged;

        public event EventHandler<CustomEventArgs> OnCalibrationModeChanged;

         /// <summary>
         /// Listeners apply the calibration first. The unit label is then refreshed from the
         /// image's stored calibration file, which is presumably the one just updated. Finally the
         /// length box is cleared and Apply disabled. Clearing the box also runs the TextChanged
         /// handler, which sees 0 and raises nothing.
         /// </summary>
         private void CalApplyButton_Click(object sender, EventArgs e)
         {
             if (OnApplyManualCalibration != null)
             {
                 OnApplyManualCalibration.Invoke(this, EventArgs.Empty);
             }

             SetScalebarUnit();

             _annotationControl.CalLengthTextBox.Text = string.Empty;
             _annotationControl.CalApplyButton.Enabled = false;
         }

         /// <summary>
         /// Enables or disables the calibration panel as a whole. EnableCalibrationModeSelection
         /// further down does the same thing.
         /// </summary>
         public void SetCalibrationPanelEnabled(bool enabled)
        {
            _annotationControl.CalibrationPanel.Enabled = enabled;
        }

        public event EventHandler OnApplyManualCalibration;

         private void ImageNameCheckBox_CheckedChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOCheckBox cb = sender as RALVONOCheckBox;

                 if (cb != null)
                 {
                     if (OnImageNameSelectedChanged != null)
                     {
                         CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                         OnImageNameSelectedChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        private void ImageDateCheckBox_CheckedChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOCheckBox cb = sender as RALVONOCheckBox;

                 if (cb != null)
                 {
                     if (OnImageDateSelectedChanged != null)
                     {
                         CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                         OnImageDateSelectedChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        private void ImageDescCheckBox_CheckedChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOCheckBox cb = sender as RALVONOCheckBox;

                 if (cb != null)
                 {
                     if (OnImageDescriptionSelectedChanged != null)
                     {
                         CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                         OnImageDescriptionSelectedChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        private void ImageTimeCheckBox_CheckedChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOCheckBox cb = sender as RALVONOCheckBox;

                 if (cb != null)
                 {
                     if (OnImageTimeSelectedChanged != null)
                     {
                         CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                         OnImageTimeSelectedChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        private void ScaleBarShowCheckBox_CheckedChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOCheckBox cb = sender as RALVONOCheckBox;

                 if (cb != null)
                 {
                     if (OnScaleBarSelectedChanged != null)
                     {
                         CustomBooleanEventArgs args = new CustomBooleanEventArgs(cb.Checked);
                         OnScaleBarSelectedChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        private void ImageDescTextBox_TextChanged(object sender, EventArgs e)
         {
             if (!bIgnoreEvents)
             {
                 RALVONOTextBox tb = sender as RALVONOTextBox;

                 if (tb != null)
                 {
                     if (OnImageDescriptionChanged != null)
                     {
                         CustomStringEventArgs args = new CustomStringEventArgs(tb.Text);
                         OnImageDescriptionChanged.Invoke(sender, args);
                     }
                 }
             }
         }

        /// <summary>
        /// Commits the user-defined scale bar length. Text that parses to 0 (empty, "abc", or a
        /// second decimal separator) is rewritten as "0" and reported as 0. Any other value,
        /// including a negative one, is reported unchanged.
        /// </summary>
        private void ScaleBarUserDefLengthTextBox_LostFocus(object sender, EventArgs e)
        {
            if (!bIgnoreEvents)
            {
                RALVONOTextBox tb = sender as RALVONOTextBox;

                if (tb != null)
                {
                    double txt = SafeConvertStringToDouble(tb.Text);
                    if (txt == 0)
                    {
                        // Writing "0" raises TextChanged, not LostFocus, so this handler is not
                        // re-entered.
                        tb.Text = "0"; // default all none numeric values to 0 length.
                    }

                    if (OnScaleBarUserDefLengthChanged != null)
                    {
                        CustomDoubleEventArgs args = new CustomDoubleEventArgs(txt);
                        OnScaleBarUserDefLengthChanged.Invoke(sender, args);
                    }
                }
            }
        }

        public event ScaleBarEndStyleSelectedEventHandler OnScaleBarEndStyleSelected;

        public event SelectFontEventHandler OnSelectFont;

        public event SelectLineColorEventHandler OnSelectLineColor;

        public event SelectTextColorEventHandler OnSelectTextColor;

        public event SelectTextBackColorEventHandler OnSelectTextBackColor;

        public event LineDisplaySelectedChangedEventHandler LineDisplaySelectedChanged;

        public event LineDrawModeChangedEventHandler LineDrawModeChanged;

        public event LineWidthChangedEventHandler OnlineWidthChanged;

        public event FontTransparentChangedEventHandler OnFontTransparentChanged;

        public event AnnotationHiddenChangedEventHandler OnAnnotationHiddenChanged;

        public event AnnotationClearEventHandler OnAnnotationClearEventHandler;

        public event ImageNameSelectedChangedEventHandler OnImageNameSelectedChanged;

        public event ImageDateSelectedChangedEventHandler OnImageDateSelectedChanged;

        public event ImageDescriptionSelectedChangedEventHandler OnImageDescriptionSelectedChanged;

        public event ImageDescriptionChangedEventHandler OnImageDescriptionChanged;

        public event ImageTimeSelectedChangedEventHandler OnImageTimeSelectedChanged;

        public event ScaleBarSelectedChangedEventHandler OnScaleBarSelectedChanged;

        public event ScaleBarLengthModeChangedEventHandler OnScaleBarLengthModeChanged;

        public event EventHandler<CustomDoubleEventArgs> OnScaleBarUserDefLengthChanged;

        public event BurnAnnotation OnBurnAnnotationEventHandler;

        public event ArrowLabelChangedEventHandler OnArrowLabelChanged;

        public event EventHandler AnnotationTabPageActivated;

        public event EventHandler AnnotationTabPageDeactivated;

        private void ActionsBurnButton_Click(object sender, EventArgs e)
        {
            if (OnBurnAnnotationEventHandler != null)
            {
                OnBurnAnnotationEventHandler.Invoke(sender, e);
            }
        }

        private void ArrowLineLabelTextBox_TextChanged(object sender, EventArgs e)
        {
            if (bIgnoreEvents)
                return;

            RALVONOTextBox tb = sender as RALVONOTextBox;
            if (tb == null)
                return;

            if (OnArrowLabelChanged != null)
            {
                CustomStringEventArgs args = new CustomStringEventArgs(tb.Text);
                OnArrowLabelChanged.Invoke(sender, args);
            }
        }

        /// <summary>
        /// Checking the box selects the user-defined length mode and enables the length box and
        /// unit label; unchecking selects the default mode and disables them.
        /// ApplyScaleBarLengthModeSelection sets Checked to the value it already holds. For a
        /// standard CheckBox that raises no second CheckedChanged, so there is no recursion.
        /// </summary>
        private void ScaleBarUserDefLengthCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (bIgnoreEvents)
                return;

            RALVONOCheckBox cb = sender as RALVONOCheckBox;
            if (cb == null)
                return;

            if (cb.Checked)
            {
                //User defined length
                ApplyScaleBarLengthModeSelection(ScaleBarLengthModeOption.UserDefined);

                if (OnScaleBarLengthModeChanged != null)
                {
                    CustomScaleBarLengthModeOptionEventArgs args = new CustomScaleBarLengthModeOptionEventArgs(ScaleBarLengthModeOption.UserDefined);
                    OnScaleBarLengthModeChanged.Invoke(sender, args);
                }
            }
            else
            {
                //Length determined by LAS AF                
                ApplyScaleBarLengthModeSelection(ScaleBarLengthModeOption.Default);

                if (OnScaleBarLengthModeChanged != null)
                {
                    CustomScaleBarLengthModeOptionEventArgs args = new CustomScaleBarLengthModeOptionEventArgs(ScaleBarLengthModeOption.Default);
                    OnScaleBarLengthModeChanged.Invoke(sender, args);
                }
            }
        }

        /// <summary>
        /// Runs when the host activates the annotation page. Setting ActiveTabPage also shows the
        /// image viewer in still-image mode. Listeners hear of the activation before the view
        /// resets to Stored mode. That reset clears the manual length, re-enables the annotation
        /// panels and raises OnCalibrationModeChanged, after which the unit label is refreshed from
        /// the active image.
        /// </summary>
        private void annotationTabPageProvider_OnTabPageActivated(object sender, EventArgs e)
        {
            if (ImageGallery != null)
            {
                ImageGallery.ActiveThumbnailChanged += ImageGallery_ActiveThumbnailChanged;
            }
            
            this.ActiveTabPage = AnnotationTabPage.Annotation;

            if (AnnotationTabPageActivated != null)
            {
                AnnotationTabPageActivated.Invoke(this, new EventArgs());
            }

            // Every activation starts out in Stored mode, so a manual calibration in progress does
            // not survive a page switch.
            SetCalibrationMode(CalibrationModeOption.Stored);
            SetScalebarUnit();
        }

        /// <summary>
        /// Mirrors activation without resetting the calibration mode. The thumbnail subscription is
        /// dropped and ActiveTabPage becomes None, which leaves the viewer state untouched.
        /// </summary>
        private void annotationTabPageProvider_OnTabPageDeactivated(object sender, EventArgs e)
        {
            if (ImageGallery != null)
            {
                ImageGallery.ActiveThumbnailChanged -= ImageGallery_ActiveThumbnailChanged; 
            }
            
            this.ActiveTabPage = AnnotationTabPage.None;

            if (AnnotationTabPageDeactivated != null)
            {
                AnnotationTabPageDeactivated.Invoke(this, new EventArgs());
            }
        }											 				

        /// <summary>
        /// Display the image viewer in Still Image mode.
        /// </summary>
        private void ShowStillImageViewer()
        {
            // ... so that Annotation tools are visible...
            theFramework.GUIManager.ShowImageViewer();
            theFramework.GUIManager.ImageViewer.State = ImageViewerState.StillImage;
        }

        #endregion

        /// <summary>
        /// Submitting the text, for example with Enter, goes through the same parse, default and
        /// raise path as leaving the box.
        /// </summary>
        private void ScaleBarUserDefLengthTextBox_TextSubmitted(object sender, EventArgs e)
        {
            ScaleBarUserDefLengthTextBox_LostFocus(sender, e);
        }

        #region Helper for help key
        /// <summary>
        /// Shows the help topic for the annotation tab, owned by the main form. Marking the event
        /// handled stops the default help processing.
        /// </summary>
        private void _annotationTabPage_RALVONOHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RoboHelpWrp.ShowHelp(theFramework.GUIManager.GetMainForm(), RoboHelpWrp.RoboHelpIndex.ANNOTATION_TAB);
            hlpevent.Handled = true;
        }
        #endregion

        /// <summary>
        /// Returns the icon that represents this view.
        /// </summary>
        /// <returns>a reference to the icon</returns>
        public override Icon GetIcon()
		{            
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.GetIcon()");			

            Icon icon = null;
			try
			{
                // Reads the icon from the resource embedded in this class's assembly. A missing
                // resource gives a null stream and a null icon; that case is traced below and is
                // not treated as an error.
                using (Stream iconStream = GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.AnnotationView.ico"))
                {
                    if (iconStream != null)
                    {
                        icon = new Icon(iconStream);
                    }
                }

            }
            catch (Exception exc)
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
                throw;
            }
            // The condition is null==icon, so this line is traced only when loading failed.
            IxleNor.Trace(null==icon,"AnnotationView.GetIcon() Error Icon load failed!");

		    IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.GetIcon() return: {0}", icon );
			return icon;
		}
		
		public override string GetIconName()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.GetIconName()");			
			
			string text = "AnnotationView";
			
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.GetIconName() return: {0}", text );
			return text;
		}

		#region Initializations

		/// <summary>
		/// Protected so that derived views can call it. It does nothing more than create the
		/// resource manager over the embedded string table in the executing assembly.
		/// </summary>
		protected void InitDataMember()
		{
            IxleNor.Enter(_traceSwitcher.TraceVerbose, "AnnotationView.InitDataMember()");			
		
			_resourceManager = new ResourceManager("VelmeTro.Framework.Resources.AnnotationViewStrings",Assembly.GetExecutingAssembly());
			
            IxleNor.Leave(_traceSwitcher.TraceVerbose, "AnnotationView.InitDataMember()");			
		}

		#endregion Initializations

        #region Helpers

        private static bool IsValidNumberString(string numberString, bool allowDecimalSeparator)
        {
            bool isValidNumber = true;
            string localDecSep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            int decSepPos = numberString.IndexOf(localDecSep);
            if (decSepPos >= 0)
            {
                if (allowDecimalSeparator)
                {
                    string afterDecimalSeparator = numberString.Substring(decSepPos + 1);
                    if (afterDecimalSeparator.Length > 0)
                    {
                        isValidNumber = (afterDecimalSeparator.IndexOf(localDecSep) < 0);
                        if (isValidNumber)
                        {
                            string groupSep = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
                            isValidNumber = (afterDecimalSeparator.IndexOf(groupSep)) < 0;
                        }
                    }
                }
                else
                {
                    isValidNumber = false;
                }
            }
            return isValidNumber;            
        }

        /** 
		// <summary>
		// Returns 0 if string is invalid.
		// </summary>
		*/
        private static double SafeConvertStringToDouble(string str)
        {
            // Turns every rejection into 0: a failed IsValidNumberString check, or
            // ArgumentException, FormatException or OverflowException from parsing. Callers cannot
            // tell "0" typed by the user from invalid text. Parsing uses the current culture, so
            // group separators such as "1,234.50" are accepted in en-US.
            try
            {
                if (IsValidNumberString(str, true))
                {
                    return System.Convert.ToDouble(str, System.Globalization.CultureInfo.CurrentCulture);
                }
                // Throwing lets the invalid-format case share the 0 return in the FormatException
                // catch below.
                throw new FormatException(); // i.e. Go to catch where 0 will be returned
            }
            catch (ArgumentException)
            {
                // no significant digits catch
                return 0;
            }
            catch (FormatException)
            {
                //bad format catch
                return 0;
            }
            catch (OverflowException)
            {
                //overflow catch
                return 0;
            }
        }
 
        /// <summary>
        /// Compares against the localized end-style texts loaded by SetupStrings. Any other text,
        /// including one saved under a different UI language, becomes None.
        /// </summary>
        private ScaleBarEndStyleOption ScaleBarEndStyleOptionFromString(string str)
        {
            ScaleBarEndStyleOption option = ScaleBarEndStyleOption.None;

            if (str == strScaleBarEndStyleShort)
                option = ScaleBarEndStyleOption.Short;
            else if (str == strScaleBarEndStyleMedium)
                option = ScaleBarEndStyleOption.Medium;
            else if (str == strScaleBarEndStyleLong)
                option = ScaleBarEndStyleOption.Long;
            
            return option;
        }

        private string StringFromScaleBarEndStyleOption(ScaleBarEndStyleOption sbeOpt)
        {
            string str = strScaleBarEndStyleNone;
            switch (sbeOpt)
            {
                case ScaleBarEndStyleOption.Short:
                    str = strScaleBarEndStyleShort;
                    break;
                case ScaleBarEndStyleOption.Medium:
                    str = strScaleBarEndStyleMedium;
                    break;
                case ScaleBarEndStyleOption.Long:
                    str = strScaleBarEndStyleLong;
                    break;
                default:
                    break;
            }
            return str;
        }

        /// <summary>
        /// Positions match the insert order in InitializeScaleBarEndStyleComboBox. 0, -1 and any
        /// other unlisted index give None.
        /// </summary>
        private static ScaleBarEndStyleOption ScaleBarEndStyleOptionFromComboBoxIndex(int nComboBoxIndex)
        {
            ScaleBarEndStyleOption sbeOpt = ScaleBarEndStyleOption.None;
            switch (nComboBoxIndex)
            {
                case 1:
                    sbeOpt = ScaleBarEndStyleOption.Short;
                    break;
                case 2:
                    sbeOpt = ScaleBarEndStyleOption.Medium;
                    break;
                case 3:
                    sbeOpt = ScaleBarEndStyleOption.Long;
                    break;
                default:
                    break;
            }
            return sbeOpt;
        }

        private static int ComboBoxIndexFromScaleBarEndStyleOption(ScaleBarEndStyleOption sbeOpt)
        {
            int nIndex = 0;
            switch (sbeOpt)
            {
                case ScaleBarEndStyleOption.Short:
                    nIndex = 1;
                    break;
                case ScaleBarEndStyleOption.Medium:
                    nIndex = 2;
                    break;
                case ScaleBarEndStyleOption.Long:
                    nIndex = 3;
                    break;
                default:
                    break;
            }
            return nIndex;
        }

        /// <summary>
        /// A plain cast with no range check. The index must follow LineDrawMode's numeric values,
        /// and -1 (no selection) is passed through as a LineDrawMode value of -1.
        /// </summary>
        private static LineDrawMode LineDrawModeOptionFromComboBoxIndex(int index)
        {
            return (LineDrawMode)index;
        }

        private static int ComboBoxIndexFromLineDrawModeOption(LineDrawMode option)
        {
            return (int)option;
        }

        /// <summary>
        /// Manual maps to its localized text and every other mode falls back to the Stored text.
        /// CalibrationModeOptionFromString is the reverse, with Stored as its fallback.
        /// </summary>
        private string StringFromCalibrationModeOption(CalibrationModeOption calOpt)
        {
            string str = strCalibrationModeStored;

            if (calOpt == CalibrationModeOption.Manual)
            {
                str = strCalibrationModeManual;
            }

            return str;
        }

        private CalibrationModeOption CalibrationModeOptionFromString(string str)
        {
            CalibrationModeOption option = CalibrationModeOption.Stored;
            if (str == strCalibrationModeManual)
            {
                option = CalibrationModeOption.Manual;
            }

            return option;
        }

        /// <summary>
        /// Must stay in step with UnitsOptionFromComboBoxIndex and the insert order in
        /// InitializeUnitsComboBoxItems. Micron and any unlisted value give index 1.
        /// </summary>
        private static int ComboBoxIndexFromUnitsOption(UnitOption unitsOpt)
        {
            // default to microns if something goes wrong
            int index = 1;
            switch (unitsOpt)
            {
                case UnitOption.Nanometer:
                    index = 0;
                    break;
                case UnitOption.Millimeter:
                    index = 2;
                    break;
                case UnitOption.Centimeter:
                    index = 3;
                    break;
                case UnitOption.Meter:
                    index = 4;
                    break;
                case UnitOption.Inch:
                    index = 5;
                    break;
                case UnitOption.Mil:
                    index = 6;
                    break;
                case UnitOption.Micron:
                default:
                    break;
            }

            return index;
        }

        /// <summary>
        /// Index 1, -1 (nothing selected) and any out-of-range index all give Micron. For example,
        /// CalibrationUnits reads Micron from an empty selection.
        /// </summary>
        private static UnitOption UnitsOptionFromComboBoxIndex(int nIndex)
        {
            // default to Microns if something goes wrong (should never happen)
            UnitOption unitOpt = UnitOption.Micron;
            switch (nIndex)
            {
                case 0:
                    unitOpt = UnitOption.Nanometer;
                    break;
                case 2:
                    unitOpt = UnitOption.Millimeter;
                    break;
                case 3:
                    unitOpt = UnitOption.Centimeter;
                    break;
                case 4:
                    unitOpt = UnitOption.Meter;
                    break;
                case 5:
                    unitOpt = UnitOption.Inch;
                    break;
                case 6:
                    unitOpt = UnitOption.Mil;
                    break;
                case 1:
                default:
                    break;
            }

            return unitOpt;
        }

    

        /// <summary>
        /// Loads every display string used by the combo boxes, the tab page and the string
        /// conversions. ResourceManager.GetString returns null for a missing key, so a missing
        /// entry leaves that field null.
        /// </summary>
        private void SetupStrings()
        {
            _annotationTabPageName = _resourceManager.GetString("AnnotationTabPageName");
            _calibrationTabPageName = _resourceManager.GetString("CalibrationTabPageName");

            strScaleBarEndStyleNone = _resourceManager.GetString("ScaleBarEndStyleNone");
            strScaleBarEndStyleShort = _resourceManager.GetString("ScaleBarEndStyleShort");
            strScaleBarEndStyleMedium = _resourceManager.GetString("ScaleBarEndStyleMedium");
            strScaleBarEndStyleLong = _resourceManager.GetString("ScaleBarEndStyleLong");
            strScaleBarLengthModeDefault = _resourceManager.GetString("ScaleBarLengthModeDefault");
            strScaleBarLengthModeUserDefined = _resourceManager.GetString("ScaleBarLengthModeUserDefined");

            strCalibrationModeManual = _resourceManager.GetString("CalibrationModeManual");
            strCalibrationModeStored = _resourceManager.GetString("CalibrationModeStored");
        }

        #region File loading/saving helpers

        /// <summary>
        /// EnableApplyButtonIfPossible()
        /// The Apply button is enabled only if the user has typed a valid calibration
        /// distance into the Calibration Length text box.
        /// </summary>
        private void EnableApplyButtonIfPossible()
        {
            // Only a value above zero enables Apply. Text that fails to parse counts as 0 and so
            // disables it.
            double currentCalibrationDistance = SafeConvertStringToDouble(_annotationControl.CalLengthTextBox.Text);

            bool enableApplyButton = (currentCalibrationDistance > 0.0);
            _annotationControl.CalApplyButton.Enabled = enableApplyButton;
        }

        /// <summary>
        /// Keeps the checkbox and the length box and unit label in agreement. The
        /// ScaleBarLengthMode getter reads only the checkbox back.
        /// </summary>
        private void ApplyScaleBarLengthModeSelection(ScaleBarLengthModeOption scaleBarLengthMode)
        {
            if (scaleBarLengthMode == ScaleBarLengthModeOption.UserDefined)
            {
                //--- i.e. _annotationControl.ScaleBarLengthModeUserDef selected ---  
                _annotationControl.ScaleBarUserDefLengthCheckBox.Checked = true;
                _annotationControl.ScaleBarUserDefLengthTextBox.Enabled = true;
                _annotationControl.ScaleBarUnitsLabel.Enabled = true;
            }
            else
            {
                //--- i.e. _annotationControl.ScaleBarLengthModeDefault selected ---
                _annotationControl.ScaleBarUserDefLengthCheckBox.Checked = false;
                _annotationControl.ScaleBarUserDefLengthTextBox.Enabled = false;
                _annotationControl.ScaleBarUnitsLabel.Enabled = false;
            }
        }

        #endregion // file loading/saving helpers

        private void InsertUnitsIntoComboBox(RALVONOComboBox unitsComboBox, UnitOption unitOption)
        {
            LengthUnit u = LengthUnitFromUnitOption(unitOption);

            // The position comes from ComboBoxIndexFromUnitsOption and the text from the
            // LengthUnit's localized name. An unrecognised UnitOption throws from
            // LengthUnitFromUnitOption.
            unitsComboBox.Items.Insert(ComboBoxIndexFromUnitsOption(unitOption), u.LocalisedName);
        }

        private void InsertLineDrawModeIntoComboBox(RALVONOComboBox lineDrawModeComboBox, LineDrawMode lineDrawModeOption)
        {
             // The display text comes from the GetDisplayName extension on LineDrawMode.
             lineDrawModeComboBox.Items.Insert(ComboBoxIndexFromLineDrawModeOption(lineDrawModeOption), lineDrawModeOption.GetDisplayName());
        }

        /// <summary>
        /// Shows the form modally, owned by the annotation control. If the form is null or
        /// Initialise has not created the control yet, it returns Cancel without showing anything.
        /// </summary>
        public DialogResult ShowDialog(Form form)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            if (form != null && _annotationControl != null)
            {
                dialogResult = form.ShowDialog(_annotationControl);
            }
            return dialogResult;
        }

        public DialogResult ShowCommonDialog(CommonDialog cd)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            if (cd != null && _annotationControl != null)
            {
                dialogResult = cd.ShowDialog(_annotationControl);
            }
            return dialogResult;
        }

        

        /// <summary>
        /// Converts the current scale bar end style to its string representation.
        /// </summary>
        public string ScaleBarEndStyleToString()
        {
            return StringFromScaleBarEndStyleOption(this.ScaleBarEndStyle);
        }

        /// <summary>
        /// Converts the given string to a scale bar end style and sets the current
        /// scale bar end style to that value.
        /// </summary>
        public void SetScaleBarEndStyleFromString(string scaleBarEndStyle)
        {
            // Text that matches no localized end style selects None. The setter runs under
            // bIgnoreEvents, so OnScaleBarEndStyleSelected is not raised.
            this.ScaleBarEndStyle = ScaleBarEndStyleOptionFromString(scaleBarEndStyle);
        }

        /// <summary>
        /// Sets the current user defined scaleBarLength from the given textual representation.
        /// </summary>
        public void SetScaleBarUserDefLengthFromString(string scaleBarUserDefLength)
        {
            // Invalid text becomes 0. A negative value such as "-5" parses and is written to the
            // box first. The getter then re-reads it as -5, so the box is overwritten with "0";
            // each write also refreshes the unit label.
            this.ScaleBarUserDefLength = SafeConvertStringToDouble(scaleBarUserDefLength);            
            if (this.ScaleBarUserDefLength < 0)
            {
                this.ScaleBarUserDefLength = 0;
            }
        }

        /// <summary>
        /// Returns a textual representation of the user defined scale bar length.
        /// </summary>
        public string ScaleBarUserDefLengthToString()
        {
            // Culture with the user's overrides, matching the formatting used by the
            // ScaleBarUserDefLength setter. The value is re-parsed from the text box, so text that
            // fails to parse comes out as "0".
            CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.LCID, true);

            return this.ScaleBarUserDefLength.ToString(ci);
        }

        /// <summary>
        /// Sets the current scaleBarLengthMode from the given textual representation.
        /// </summary>
        public void SetScaleBarLengthModeFromString(string scaleBarLengthMode)
        {
            // Only the exact localized user-defined text selects UserDefined; anything else,
            // including null, selects Default. The setter does not raise
            // OnScaleBarLengthModeChanged.
            if (scaleBarLengthMode == strScaleBarLengthModeUserDefined)
            {
                this.ScaleBarLengthMode = ScaleBarLengthModeOption.UserDefined;
            }
            else
            {
                this.ScaleBarLengthMode = ScaleBarLengthModeOption.Default;
            }
        }

        /// <summary>
        /// Returns a textual representation of the scale bar length mode.
        /// </summary>
        public string ScaleBarLengthModeToString()
        {
            if (this.ScaleBarLengthMode == ScaleBarLengthModeOption.UserDefined)
            {
                return strScaleBarLengthModeUserDefined;
            }

            return strScaleBarLengthModeDefault;
        }

        /// <summary>
        /// Converts the current calibration mode to its string representation.
        /// </summary>
        public string CalibrationModeToString()
        {
            return StringFromCalibrationModeOption(this.CalibrationMode);
        }


        /// <summary>
        /// Converts the given string to a calibration mode and sets the current
        /// calibration mode to that value.
        /// </summary>
        public void SetCalibrationModeFromString(string calibrationMode)
        {
            // Only sets the stored mode and the panel state through the property. Unlike
            // SetCalibrationMode, it does not touch the length box or Apply and raises no
            // OnCalibrationModeChanged.
            this.CalibrationMode = CalibrationModeOptionFromString(calibrationMode);
        }

        /// <summary>
        /// EnableCalibrationModeSelection()
        /// Allows the caller to enable or disable the calibration panel.
        /// If the calibration tab page is activated we enable mode selection but,
        /// for instance, when the annotation object is selected or an image is
        /// loaded we might not wish to allow this.
        /// </summary>
        public void EnableCalibrationModeSelection(bool enable)
        {
            _annotationControl.CalibrationPanel.Enabled = enable;
        }

        /// <summary>
        /// Maps each UnitOption to its LengthUnit. An unknown value throws ArgumentException, so
        /// callers such as AbbreviatedStringFromUnitOption throw too.
        /// </summary>
        public LengthUnit LengthUnitFromUnitOption(UnitOption unitsOpt)
        {
            switch (unitsOpt)
            {
                case UnitOption.Nanometer:
                    return LengthUnit.Nanometers;
                case UnitOption.Micron:
                    return LengthUnit.Microns;
                case UnitOption.Millimeter:
                    return LengthUnit.Millimeters;
                case UnitOption.Centimeter:
                    return LengthUnit.Centimeters;
                case UnitOption.Meter:
                    return LengthUnit.Meters;
                case UnitOption.Inch:
                    return LengthUnit.Inches;
                case UnitOption.Mil:
                    return LengthUnit.Mils;
                default:
                    throw new ArgumentException("Unrecognised UnitOption value.", "unitsOpt");
            }
        }

        /// <summary>
        /// Matches on the LengthUnit's Unit string. Microns and any string not listed fall through
        /// to Micron.
        /// </summary>
        public UnitOption UnitOptionFromLengthUnit(LengthUnit lu)
        {
            switch(lu.Unit)
            {
                case UnitStrings.Nanometers:
                    return UnitOption.Nanometer;
                case UnitStrings.Millimeters:
                    return UnitOption.Millimeter;
                case UnitStrings.Centimeters:
                    return UnitOption.Centimeter;
                case UnitStrings.Meters:
                    return UnitOption.Meter;
                case UnitStrings.Inches:
                    return UnitOption.Inch;
                case UnitStrings.Mils:
                    return UnitOption.Mil;
                default:
                    return UnitOption.Micron;                    
            }
        }

        /// <summary>
        /// Takes a full unit name. Invalid names are not passed to LengthUnit.FromName; they map
        /// straight to Micron.
        /// </summary>
        public UnitOption UnitOptionFromString(string units)
        {
            UnitOption unitOpt = UnitOption.Micron;
            if (LengthUnit.IsValidLengthUnitName(units))
            {
                unitOpt = UnitOptionFromLengthUnit(LengthUnit.FromName(units));
            }
            return unitOpt;
        }

        public string AbbreviatedStringFromUnitOption(UnitOption unitsOpt)
        {
            return LengthUnitFromUnitOption(unitsOpt).Abbreviation;
        }

        /// <summary>
        /// Same as UnitOptionFromString but for abbreviations. An empty scale bar label therefore
        /// reads back as Micron.
        /// </summary>
        public UnitOption UnitOptionFromAbbreviatedString(string units)
        {
            UnitOption unitOpt = UnitOption.Micron;
            if (LengthUnit.IsValidLengthUnitAbbreviation(units))
            {
                unitOpt = UnitOptionFromLengthUnit(LengthUnit.FromAbbreviation(units));
            }
            return unitOpt;
        }

        #region Enable/Disable Helpers

        internal void EnableLineControls(bool enable)
        {
            _annotationControl.LineColourSelectLabel.Enabled = enable;
            _annotationControl.LineStyleComboBox.Enabled = enable;
            _annotationControl.LineWidthNumericUpDown.Enabled = enable;
        }

        public void EnableArrowLineLabelControls(bool enableControls)
        {
            _annotationControl.ArrowLineLabelLabel.Enabled = enableControls;
            _annotationControl.ArrowLineLabelTextBox.Enabled = enableControls;
        }
        #endregion

        #endregion Helpers




        #region Public delegates

        /// <summary>
        /// Signatures of the public events above. Most carry one of the nested Custom*EventArgs
        /// classes below.
        /// </summary>
        public delegate void ScaleBarEndStyleSelectedEventHandler(object sender, CustomScaleBarEndStyleOptionEventArgs e);
        public delegate void SelectFontEventHandler(object sender, EventArgs e);
        public delegate void SelectLineColorEventHandler(object sender, EventArgs e);
        public delegate void SelectTextColorEventHandler(object sender, EventArgs e);
        public delegate void SelectTextBackColorEventHandler(object sender, EventArgs e);
        public delegate void LineDisplaySelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void LineDrawModeChangedEventHandler(object sender, CustomLineDrawModeOptionEventArgs e);
        public delegate void LineWidthChangedEventHandler(object sender, CustomDecimalEventArgs e);
        public delegate void FontTransparentChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void AnnotationHiddenChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void AnnotationClearEventHandler(object sender, EventArgs e);
        public delegate void ImageDateSelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void ImageDescriptionSelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void ImageDescriptionChangedEventHandler(object sender, CustomStringEventArgs e);
        public delegate void ImageNameChangedEventHandler(object sender, CustomStringEventArgs e);
        public delegate void ImageNameSelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void ImageTimeSelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void ScaleBarSelectedChangedEventHandler(object sender, CustomBooleanEventArgs e);
        public delegate void ScaleBarLengthModeChangedEventHandler(object sender, CustomScaleBarLengthModeOptionEventArgs e);
        public delegate void BurnAnnotation(object sender, EventArgs e);
        public delegate void ArrowLabelChangedEventHandler(object sender, CustomStringEventArgs e);



        /// <summary>
        /// Only None and Annotation are assigned within this class.
        /// </summary>
        public enum AnnotationTabPage
        {
            None, Annotation, Calibration
        }

        public enum ScaleBarLengthModeOption
        {
            Default, UserDefined
        }

        // Custom EventArg classes
        public class CustomBooleanEventArgs : EventArgs
        {
            private readonly bool Isflag;

            public CustomBooleanEventArgs(bool flag)
            {
                Isflag = flag;
            }

            public bool Flag
            {
                get { return Isflag; }
            }
        }

        /// <summary>
        /// Carries the line width as decimal, which is the type NumericUpDown.Value uses.
        /// </summary>
        public class CustomDecimalEventArgs : EventArgs
        {
            private readonly decimal number;

            public CustomDecimalEventArgs(decimal inputNumber)
            {
                number = inputNumber;
            }

            public decimal Number
            {
                get { return number; }
            }
        }

        public class CustomLineDrawModeOptionEventArgs : EventArgs
        {
            private readonly LineDrawMode number;

            public CustomLineDrawModeOptionEventArgs(LineDrawMode drawModeOption)
            {
                number = drawModeOption;
            }

            public LineDrawMode Number
            {
                get { return number; }
            }
        }

        public class CustomScaleBarEndStyleOptionEventArgs : EventArgs
        {
            private readonly ScaleBarEndStyleOption number;

            public CustomScaleBarEndStyleOptionEventArgs(ScaleBarEndStyleOption endStyle)
            {
                number = endStyle;
            }

            public ScaleBarEndStyleOption Number
            {
                get { return number; }
            }
        }

        public class CustomScaleBarLengthModeOptionEventArgs : EventArgs
        {
            private readonly ScaleBarLengthModeOption newScaleBarLengthModeOption;

            public CustomScaleBarLengthModeOptionEventArgs(ScaleBarLengthModeOption lengthMode)
            {
                newScaleBarLengthModeOption = lengthMode;
            }

            public ScaleBarLengthModeOption NewScaleBarLengthModeOption
            {
                get { return newScaleBarLengthModeOption; }
            }
        }


        public class CustomStringEventArgs : EventArgs
        {
            string info;

            public CustomStringEventArgs(string label)
            {
                info = label;
            }

            public string Info
            {
                get { return info; }
            }
        }

        #endregion


        #region Public properties

        #region Image control properties

        /// <summary>
        /// Re-read from the GUI manager on each access, and null when there is no image viewer.
        /// Activation and deactivation each read it separately to add and remove the thumbnail
        /// handler.
        /// </summary>
        private IImageGallery ImageGallery
        {
            get
            {
                IImageViewer imageViewer = theFramework.GUIManager.ImageViewer;

                if (imageViewer != null)
                {
                    return imageViewer.ImageGallery;
                }

                return null;
            }
        }

        #endregion

        #region Font properties
        /// <summary>
        /// Returns Black until Initialise has created the control. The setter does nothing before
        /// that. The colour is stored as the swatch label's BackColor.
        /// </summary>
        public Color TextColor
        {
            get
            {
                Color col = Color.Black;
                if (_annotationControl != null)
                {
                    col = _annotationControl.FontTextColourSelectLabel.BackColor;
                }
                return col;
            }
            set
            {
                if (_annotationControl != null)
                {
                    // The guard keeps any handler reacting to the label change from raising
                    // OnSelectTextColor while the colour is set from code.
                    bIgnoreEvents = true;
                    _annotationControl.FontTextColourSelectLabel.BackColor = value;
                    bIgnoreEvents = false;
                }
            }
        }

        public Color TextBackColor
        {
            get
            {
                Color col = Color.Black;
                if (_annotationControl != null)
                {
                    col = _annotationControl.FontBackColourSelectLabel.BackColor;
                }

                return col;
            }
            set
            {
                if (_annotationControl != null)
                {
                    bIgnoreEvents = true;
                    _annotationControl.FontBackColourSelectLabel.BackColor = value;
                    bIgnoreEvents = false;                    
                }
            }
        }

        #endregion

        #region Line properties
        public Color LineColor
        {
            get
            {
                Color col = Color.Black;
                if (_annotationControl != null)
                {
                    col = _annotationControl.LineColourSelectLabel.BackColor;
                }
                return col;
            }
            set
            {
                if (_annotationControl != null)
                {
                    bIgnoreEvents = true;
                    _annotationControl.LineColourSelectLabel.BackColor = value;
                    bIgnoreEvents = false;
                }
            }
        }

        /// <summary>
        /// Unlike the colour properties, this has no null check, so it needs Initialise to have
        /// run. Writing under the flag keeps OnlineWidthChanged silent.
        /// </summary>
        public decimal LineWidth
        {
            get
            {
                return _annotationControl.LineWidthNumericUpDown.Value;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.LineWidthNumericUpDown.Value = value;
                bIgnoreEvents = false;
            }
        }

        #endregion

        #region Image Properties 
        public bool ImageNameSelected
        {
            get
            {
                return _annotationControl.ImageNameCheckBox.Checked;
            }
            set
            {

                bIgnoreEvents = true;
                _annotationControl.ImageNameCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        public string ImageName
        {
            get
            {
                return _annotationControl.ImageNameTextBox.Text;
            }
            set
            {                
                bIgnoreEvents = true;
                _annotationControl.ImageNameTextBox.Text = value;
                bIgnoreEvents = false;
            }
        }

        public bool ImageDescriptionSelected
        {
            get
            {
                return _annotationControl.ImageDescCheckBox.Checked;
            }

            set
            {
                bIgnoreEvents = true;
                _annotationControl.ImageDescCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        public bool ImageDateSelected
        {
            get
            {
                return _annotationControl.ImageDateCheckBox.Checked;
            }
            set
            {

                bIgnoreEvents = true;
                _annotationControl.ImageDateCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        public bool ImageTimeSelected
        {
            get
            {
                return _annotationControl.ImageTimeCheckBox.Checked;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ImageTimeCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        public bool ScaleBarSelected
        {
            get
            {
                return _annotationControl.ScaleBarShowCheckBox.Checked;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ScaleBarShowCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Derived from the checkbox alone. The setter runs ApplyScaleBarLengthModeSelection under
        /// the flag, so the CheckedChanged handler raises no OnScaleBarLengthModeChanged.
        /// </summary>
        public ScaleBarLengthModeOption ScaleBarLengthMode
        {
            get
            {
                if (!_annotationControl.ScaleBarUserDefLengthCheckBox.Checked)
                {
                    //--- i.e. _annotationControl.ScaleBarLengthModeDefault selected ---
                    return ScaleBarLengthModeOption.Default;
                } 

                //--- i.e. _annotationControl.ScaleBarLengthModeUserDef selected ---  
                return ScaleBarLengthModeOption.UserDefined;
            }
            set
            {   
                bIgnoreEvents = true;             
                ApplyScaleBarLengthModeSelection(value);
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Reads the text box back through SafeConvertStringToDouble, so any text that does not
        /// parse reads as 0.
        /// </summary>
        public double ScaleBarUserDefLength
        {
            get
            {
                return SafeConvertStringToDouble(_annotationControl.ScaleBarUserDefLengthTextBox.Text);
            }
            set
            {
                // Formats with the current culture, user overrides included. For example, 2.5
                // becomes "2.5" in en-US and "2,5" in de-DE, which the getter parses back to the
                // same value under that culture.
                CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.LCID, true);

                bIgnoreEvents = true;
                string s = value.ToString(ci);
                if (_annotationControl.ScaleBarUserDefLengthTextBox.Text == s)
                {
                    //Changing back to the same value - must set back to empty to force text box update
                    _annotationControl.ScaleBarUserDefLengthTextBox.Text = "";
                }
                _annotationControl.ScaleBarUserDefLengthTextBox.Text = s;
                // Refreshes the unit label from the active image's stored calibration each time
                // the length is set.
                SetScalebarUnit();
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Sets the scale bar unit label to the abbreviation of the units stored with the active
        /// thumbnail's image. It sets it to an empty string when those units are not a valid
        /// LengthUnit name. With no image viewer or no active thumbnail the label is left
        /// unchanged. Only FileNotFoundException and IOException are caught and traced; other
        /// exceptions reach the caller.
        /// </summary>
        private void SetScalebarUnit()
        {
            try
            {
                //Display the unit for the scalebar length
                var iv = theFramework.GUIManager.ImageViewer;
                if (iv != null)
                {
                    var activeThumb = iv.ImageGallery.ActiveThumbnail;
                    if (activeThumb != null)
                    {
                        Calibration c = CalibrationIO.LoadCalibration(activeThumb.ImageFilename);
                        string s = String.Empty;
                        if (LengthUnit.IsValidLengthUnitName(c.Units))
                        {
                            s = LengthUnit.FromName(c.Units).Abbreviation;
                        }
                        
                        _annotationControl.ScaleBarUnitsLabel.Text = s;
                    }
                }
            }
            catch (FileNotFoundException)
            {
                IxleNor.Trace(_traceSwitcher.TraceError, "FileNotFoundException caught in AnnotationView.ScaleBarUserDefLength");                    
            }
            catch (IOException)
            {
                IxleNor.Trace(_traceSwitcher.TraceError, "IOException caught in AnnotationView.ScaleBarUserDefLength");                    
            }
        }

        /// <summary>
        /// Round-trips through the label text. An empty or unknown abbreviation reads back as
        /// Micron.
        /// </summary>
        public UnitOption ScaleBarUnits
        {
            get { return UnitOptionFromAbbreviatedString(_annotationControl.ScaleBarUnitsLabel.Text); }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ScaleBarUnitsLabel.Text = AbbreviatedStringFromUnitOption(value);
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Backed by the combo box position, so it follows the None, Short, Medium, Long order, 0
        /// to 3.
        /// </summary>
        public ScaleBarEndStyleOption ScaleBarEndStyle
        {
            get
            {
                return ScaleBarEndStyleOptionFromComboBoxIndex(_annotationControl.ScaleBarEndStyleComboBox.SelectedIndex);
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ScaleBarEndStyleComboBox.SelectedIndex = ComboBoxIndexFromScaleBarEndStyleOption(value);
                bIgnoreEvents = false;
            }
        }

        public bool LineDisplaySelected
        {
            get
            {
                return _annotationControl.LineShowCheckBox.Checked;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.LineShowCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// The setter writes only when the mode differs from the current selection. SetLineDrawMode
        /// changes the selection under bIgnoreEvents, so LineDrawModeChanged is not raised.
        /// </summary>
        public LineDrawMode LineDrawMode
        {
            get
            {
                return LineDrawModeOptionFromComboBoxIndex(_annotationControl.LineStyleComboBox.SelectedIndex);
            }
            set
            {
                if (value != LineDrawMode)
                {
                    SetLineDrawMode(value);
                }
            }
        }

        public bool FontTransparent
        {
            get
            {
                return _annotationControl.FontTransparentCheckBox.Checked;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.FontTransparentCheckBox.Checked = value;
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// This setter does not set bIgnoreEvents, so assigning a new value raises
        /// OnAnnotationHiddenChanged through the checkbox handler.
        /// </summary>
        public bool AnnotationHidden
        {
            get
            {
                return _annotationControl.ActionsHideCheckBox.Checked;
            }
            set
            {
                _annotationControl.ActionsHideCheckBox.Checked = value;
            }
        }
        
        /// <summary>
        /// Setting Manual disables the five annotation panels; any other mode enables them. The
        /// calibration panel and Apply are left to SetCalibrationMode.
        /// </summary>
        public CalibrationModeOption CalibrationMode 
        { 
            get
            {
                return _calibrationMode;
            }
            set
            {
                _calibrationMode = value;

                SetPanelEnabled((value != CalibrationModeOption.Manual));
            }
        }

        /// <summary>
        /// Backed by the unit combo box position; the mapping functions above convert in both
        /// directions. Setting it under bIgnoreEvents keeps the scale bar label and
        /// OnCalibrationUnitsChanged unchanged.
        /// </summary>
        public UnitOption CalibrationUnits
        {
            get { return UnitsOptionFromComboBoxIndex(_annotationControl.CalUnitsComboBox.SelectedIndex); }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.CalUnitsComboBox.SelectedIndex = ComboBoxIndexFromUnitsOption(value);
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Gives the LengthUnit's name, not its localized display name, for the selected unit.
        /// </summary>
        public string CalibrationUnitsName
        {
            get
            {                
                return LengthUnitFromUnitOption(this.CalibrationUnits).Name;
            }
        }

        public string AbbreviatedCalibrationUnitsString
        {
            get
            {
                return AbbreviatedStringFromUnitOption(this.CalibrationUnits);
            }
        }


        /// <summary>
        /// The event is raised while bIgnoreEvents is true. Control changes made by subscribers
        /// while handling it are therefore swallowed by this view's handlers that check the flag.
        /// </summary>
        public int CalibrationRulerPixelCount
        {
            get { return _calibrationRulerPixelCount; }
            set
            {
                bIgnoreEvents = true;
                _calibrationRulerPixelCount = value;
                RaisePixelCountChanged(value);
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Raised unconditionally from the setter, even when the value is unchanged.
        /// </summary>
        private void RaisePixelCountChanged(int value)
        {
            EventHandler<CustomIntegerEventArgs> eh = OnCalibrationRulerPixelCountChanged;
            if (eh != null)
            {
                eh(this, new CustomIntegerEventArgs(value));
            }
        }

        /// <summary>
        /// Written as "N2" in the current culture. For example, 1234.5 becomes "1,234.50" in en-US,
        /// which the getter parses back to 1234.5 because group separators are accepted.
        /// TextChanged is suppressed, so Apply is re-checked only if it is already enabled. That
        /// check can turn Apply off (a value of 0 gives "0.00") but never on.
        /// </summary>
        public double CalibrationRulerLength
        {
            get { return SafeConvertStringToDouble(_annotationControl.CalLengthTextBox.Text); }
            set
            {
                bIgnoreEvents = true;
                CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.LCID, true);
                _annotationControl.CalLengthTextBox.Text = value.ToString("N2", ci);
                if (_annotationControl.CalApplyButton.Enabled)
                {
                    EnableApplyButtonIfPossible();
                }
                bIgnoreEvents = false;
            }
        }

        /// <summary>
        /// Any value other than None also switches the image viewer to still-image mode.
        /// </summary>
        public AnnotationTabPage ActiveTabPage
        {
            get { return _activeTabPage; }
            private set
            {
                _activeTabPage = value;
                if (_activeTabPage != AnnotationTabPage.None)
                {
                    ShowStillImageViewer();
                }
            }
        }

        public string ImageDescription
        {
            get
            {
                return _annotationControl.ImageDescTextBox.Text;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ImageDescTextBox.Text = value;
                bIgnoreEvents = false;
            }
        }

        public string ArrowLabelText
        {
            get
            {
                return _annotationControl.ArrowLineLabelTextBox.Text;
            }
            set
            {
                bIgnoreEvents = true;
                _annotationControl.ArrowLineLabelTextBox.Text = value;
                bIgnoreEvents = false;
            }
        }

        public bool ClearActionEnabled
        {
            get
            {
                return _annotationControl.ActionsClearButton.Enabled;
            }
            set
            {
                _annotationControl.ActionsClearButton.Enabled = value;
            }
        }

        public bool MergeActionEnabled
        {
            get
            {
                return _annotationControl.ActionsBurnButton.Enabled;
            }
            set
            {
                _annotationControl.ActionsBurnButton.Enabled = value;
            }
        }

        /// <summary>
        /// Disabling also unchecks the scale bar checkbox without setting bIgnoreEvents, so
        /// OnScaleBarSelectedChanged is raised with false. Enabling does not re-check it.
        /// </summary>
        public bool ScaleBarControlsEnabled
        {
            get
            {
                return _annotationControl.ScaleBarPanel.Enabled;
            }
            set
            {
                if (!value)
                {
                    _annotationControl.ScaleBarShowCheckBox.Checked = false;
                }

                _annotationControl.ScaleBarPanel.Enabled = value;
            }
        }

        

        #endregion

        #endregion


        #region Private functions

        /// <summary>
        /// Used by the LineDrawMode setter. It changes the selection with the flag set, so the
        /// style combo box handler raises no event.
        /// </summary>
        private void SetLineDrawMode(LineDrawMode mode)
        {
            bIgnoreEvents = true;
            _annotationControl.LineStyleComboBox.SelectedIndex = ComboBoxIndexFromLineDrawModeOption(mode);
            bIgnoreEvents = false;
        }

        #endregion
	}
}
