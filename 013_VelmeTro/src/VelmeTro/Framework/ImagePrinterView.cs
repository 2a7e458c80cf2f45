#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using VelmeTro.GUI;

#endregion

namespace VelmeTro.Framework
{
	/// <summary>
	/// This class actually shows our image printing dialog box and passes on printing Input events
	/// </summary>
	public class ImagePrinterView : RALVONOForm , IImagePrinterView
	{
		/// <summary>
		/// Our Constructor, it simply Uses the InitializeComponent and sets a few params
		/// </summary>
		public ImagePrinterView()
		{
			// The base form's own button flags are turned off after the designer layout, so the
			// dialog can only be left through the Cancel or Print paths that raise events to the
			// listener.
			InitializeComponent();
			MaximizeButton = false;
			MinimizeButton = false;
			CloseButton = false;
		}

		#region declarations

		/// <summary>
		/// This is our PrintingDocument event
		/// </summary>
		public event PrintImageEventHandler PrintingDocument;

		/// <summary>
		/// This event is called when we cancel the printing process
		/// </summary>
		public event PrintCancelEventHandler PrintOptionsCancelled;

		/// <summary>
		/// We call this event when the user selects to Select a printer to print to
		/// </summary>
		public event PrinterSelectionEventHandler PrinterSelection;

		/// <summary>
		/// We call this when the page setup changes
		/// </summary>
		public event PageSetupEventHandler PageSetupChanging;

		/// <summary>
		/// This is our print preview calling event 
		/// </summary>
		public event PrintPreviewEventHandler PreviewPrinting;

		/// <summary>
		/// this event is called when the user selects to edit the header information for this print job
		/// </summary>
		public event EditHeaderEventHandler EditHeader;

		/// <summary>
		/// this event is called when the user selects to edit the footer information for this print job
		/// </summary>
		public event EditFooterEventHandler EditFooter;

		/// <summary>
		/// This event is called when the Header printing is enabled/disabled
		/// </summary>
		public event HeaderEnabledEventHandler HeaderEnabled;

		/// <summary>
		/// This event is called when the Footer printing is enabled/disabled
		/// </summary>
		public event FooterEnabledEventHandler FooterEnabled;

		#endregion
		
		#region interface methods

		/// <summary>
		/// Called to Set our printer name, simply sets the _printerName control
		/// </summary>
		/// <param name="printer">the printer we want to print to</param>
		public void SetPrinterName(string printer)
		{
			// The text box is read only, so this setter is the only way the shown printer name
			// changes; the view does not read it back.
			_printerName.Text = printer;
		}

		/// <summary>
		/// Closes this dialog
		/// </summary>
		public void CloseDialog()
		{
			// Closing is left to the listener; none of the button handlers here close the dialog
			// themselves.
			Close();
		}

		#endregion

		#region interface properties

		/// <summary>
		/// Set this to enable the Print button
		/// </summary>
		public bool PrintingEnabled
		{
			// Print, page setup and preview buttons are switched on and off by the listener,
			// usually while no printer is chosen.
			set { _print.Enabled = value; }
			get { return _print.Enabled; }
		}

		/// <summary>
		/// Set this to enable the Page settings button
		/// </summary>
		public bool SetupEnabled
		{
			set { _pageSetup.Enabled = value; }
			get { return _pageSetup.Enabled; }
		}

		/// <summary>
		/// Set this to enable the print preview button
		/// </summary>
		public bool PreviewEnabled
		{
			set { _printPreview.Enabled = value; }
			get { return _printPreview.Enabled; }
		}

		/// <summary>
		/// A simple set method that sets the footer definition text
		/// </summary>
		public string FooterDefinition
		{
			// Header and footer text are write only here, because editing goes through the
			// EditHeader and EditFooter events rather than these boxes.
			set { _footerText.Text = value; }
		}

		/// <summary>
		/// A simple set method that sets the header definition text
		/// </summary>
		public string HeaderDefinition
		{
			set { _headerText.Text = value; }
		}

		/// <summary>
		/// This sets the printHeader CheckBox
		/// </summary>
		public bool EnableHeaderPrinting
		{
			// Setting Checked to a different value raises CheckedChanged, so this also fires
			// HeaderEnabled back to the listener; setting the current value fires nothing.
			set { _printHeader.Checked = value; }
		}

		/// <summary>
		/// This sets the printFooter Checkbox
		/// </summary>
		public bool EnableFooterPrinting
		{
			// As with the header, a changed value raises FooterEnabled through the CheckedChanged
			// handler.
			set { _printFooter.Checked = value; }
		}

		#endregion

		#region private control event handlers

		/// <summary>
		/// Each handler copies nothing and raises its event only when someone has subscribed, so an
		/// unwired view just ignores the click.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			if (PrintingDocument != null)
			{
				PrintingDocument(this, new EventArgs());
			}
		}

		private void btnPrinterSelect_Click(object sender, System.EventArgs e)
		{
			if (PrinterSelection != null)
			{
				PrinterSelection(this, new EventArgs());
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (PrintOptionsCancelled != null)
			{
				PrintOptionsCancelled(this, new EventArgs());
			}
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			if (PreviewPrinting != null)
			{
				PreviewPrinting(this, new EventArgs());
			}
		}

		private void btnPageSetup_Click(object sender, System.EventArgs e)
		{
			if (PageSetupChanging != null)
			{
				PageSetupChanging(this, new EventArgs());
			}
		}

		private void _editFooter_Click(object sender, System.EventArgs e)
		{
			if (EditFooter != null)
			{
				EditFooter(this, new EventArgs());
			}
		}

		private void _editHeader_Click(object sender, System.EventArgs e)
		{
			if (EditHeader != null)
			{
				EditHeader(this, new EventArgs());
			}
		}

		/// <summary>
		/// The event carries the new checked state, so listeners need not read the control.
		/// </summary>
		private void _printHeader_CheckedChanged(object sender, System.EventArgs e)
		{
			if (HeaderEnabled != null)
			{
				HeaderEnabled( this, new PrintCheckboxChangedEventArgs(_printHeader.Checked));
			}
		}

		private void _printFooter_CheckedChanged(object sender, System.EventArgs e)
		{
			if (FooterEnabled != null)
			{
				FooterEnabled(this, new PrintCheckboxChangedEventArgs(_printFooter.Checked));
			}
		}

		#endregion


		#region this is other auto-generated stuf

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base form cleans up the
			// controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePrinterView));
            this._pageSetup = new VelmeTro.GUI.RALVONOButton();
            this._cancel = new VelmeTro.GUI.RALVONOButton();
            this._print = new VelmeTro.GUI.RALVONOButton();
            this._selectPrinter = new VelmeTro.GUI.RALVONOButton();
            this._printPreview = new VelmeTro.GUI.RALVONOButton();
            this._printerName = new VelmeTro.GUI.RALVONOTextBox();
            this._printHeader = new VelmeTro.GUI.RALVONOCheckBox();
            this._printFooter = new VelmeTro.GUI.RALVONOCheckBox();
            this._headerText = new System.Windows.Forms.TextBox();
            this._footerText = new System.Windows.Forms.TextBox();
            this._printerNameLabel = new VelmeTro.GUI.RALVONOLabel();
            this._editHeader = new VelmeTro.GUI.RALVONOButton();
            this._editFooter = new VelmeTro.GUI.RALVONOButton();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            resources.ApplyResources(this.MinimizeBtnBox, "MinimizeBtnBox");
            // 
            // MaximizeBtnBox
            // 
            resources.ApplyResources(this.MaximizeBtnBox, "MaximizeBtnBox");
            // 
            // CloseBtnBox
            // 
            resources.ApplyResources(this.CloseBtnBox, "CloseBtnBox");
            // 
            // _pageSetup
            // 
            resources.ApplyResources(this._pageSetup, "_pageSetup");
            this._pageSetup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._pageSetup.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._pageSetup.FixAlignment = true;
            this._pageSetup.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._pageSetup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._pageSetup.RALVONOContextMenu = null;
            this._pageSetup.Name = "_pageSetup";
            this._pageSetup.SecondTextLine = "";
            this._pageSetup.UseVisualStyleBackColor = false;
            this._pageSetup.Valid = false;
            this._pageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // _cancel
            // 
            resources.ApplyResources(this._cancel, "_cancel");
            this._cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._cancel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._cancel.FixAlignment = true;
            this._cancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._cancel.RALVONOContextMenu = null;
            this._cancel.Name = "_cancel";
            this._cancel.SecondTextLine = "";
            this._cancel.UseVisualStyleBackColor = false;
            this._cancel.Valid = false;
            this._cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // _print
            // 
            resources.ApplyResources(this._print, "_print");
            this._print.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._print.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._print.FixAlignment = true;
            this._print.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._print.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._print.RALVONOContextMenu = null;
            this._print.Name = "_print";
            this._print.SecondTextLine = "";
            this._print.UseVisualStyleBackColor = false;
            this._print.Valid = false;
            this._print.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // _selectPrinter
            // 
            resources.ApplyResources(this._selectPrinter, "_selectPrinter");
            this._selectPrinter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._selectPrinter.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._selectPrinter.FixAlignment = true;
            this._selectPrinter.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._selectPrinter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._selectPrinter.RALVONOContextMenu = null;
            this._selectPrinter.Name = "_selectPrinter";
            this._selectPrinter.SecondTextLine = "";
            this._selectPrinter.UseVisualStyleBackColor = false;
            this._selectPrinter.Valid = false;
            this._selectPrinter.Click += new System.EventHandler(this.btnPrinterSelect_Click);
            // 
            // _printPreview
            // 
            resources.ApplyResources(this._printPreview, "_printPreview");
            this._printPreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._printPreview.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._printPreview.FixAlignment = true;
            this._printPreview.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._printPreview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._printPreview.RALVONOContextMenu = null;
            this._printPreview.Name = "_printPreview";
            this._printPreview.SecondTextLine = "";
            this._printPreview.UseVisualStyleBackColor = false;
            this._printPreview.Valid = false;
            this._printPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // _printerName
            // 
            resources.ApplyResources(this._printerName, "_printerName");
            this._printerName.AutoSubmit = false;
            this._printerName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
            this._printerName.Border = true;
            this._printerName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this._printerName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this._printerName.ForeColor = System.Drawing.Color.Black;
            this._printerName.RALVONOContextMenu = null;
            this._printerName.Name = "_printerName";
            this._printerName.ReadOnly = true;
            this._printerName.SubmitInterval = 2000;
            this._printerName.TabStop = false;
            // 
            // _printHeader
            // 
            this._printHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._printHeader.Checked = true;
            this._printHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this._printHeader, "_printHeader");
            this._printHeader.ForeColor = System.Drawing.Color.Black;
            this._printHeader.RALVONOContextMenu = null;
            this._printHeader.Name = "_printHeader";
            this._printHeader.UseVisualStyleBackColor = false;
            this._printHeader.CheckedChanged += new System.EventHandler(this._printHeader_CheckedChanged);
            // 
            // _printFooter
            // 
            this._printFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._printFooter.Checked = true;
            this._printFooter.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this._printFooter, "_printFooter");
            this._printFooter.ForeColor = System.Drawing.Color.Black;
            this._printFooter.RALVONOContextMenu = null;
            this._printFooter.Name = "_printFooter";
            this._printFooter.UseVisualStyleBackColor = false;
            this._printFooter.CheckedChanged += new System.EventHandler(this._printFooter_CheckedChanged);
            // 
            // _headerText
            // 
            this._headerText.AcceptsTab = true;
            resources.ApplyResources(this._headerText, "_headerText");
            this._headerText.BackColor = System.Drawing.Color.White;
            this._headerText.ForeColor = System.Drawing.Color.Black;
            this._headerText.Name = "_headerText";
            this._headerText.TabStop = false;
            // 
            // _footerText
            // 
            this._footerText.AcceptsTab = true;
            resources.ApplyResources(this._footerText, "_footerText");
            this._footerText.BackColor = System.Drawing.Color.White;
            this._footerText.ForeColor = System.Drawing.Color.Black;
            this._footerText.Name = "_footerText";
            this._footerText.TabStop = false;
            // 
            // _printerNameLabel
            // 
            resources.ApplyResources(this._printerNameLabel, "_printerNameLabel");
            this._printerNameLabel.RALVONOContextMenu = null;
            this._printerNameLabel.Name = "_printerNameLabel";
            // 
            // _editHeader
            // 
            resources.ApplyResources(this._editHeader, "_editHeader");
            this._editHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._editHeader.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._editHeader.FixAlignment = true;
            this._editHeader.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._editHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._editHeader.RALVONOContextMenu = null;
            this._editHeader.Name = "_editHeader";
            this._editHeader.SecondTextLine = "";
            this._editHeader.UseVisualStyleBackColor = false;
            this._editHeader.Valid = false;
            this._editHeader.Click += new System.EventHandler(this._editHeader_Click);
            // 
            // _editFooter
            // 
            resources.ApplyResources(this._editFooter, "_editFooter");
            this._editFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._editFooter.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this._editFooter.FixAlignment = true;
            this._editFooter.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this._editFooter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._editFooter.RALVONOContextMenu = null;
            this._editFooter.Name = "_editFooter";
            this._editFooter.SecondTextLine = "";
            this._editFooter.UseVisualStyleBackColor = false;
            this._editFooter.Valid = false;
            this._editFooter.Click += new System.EventHandler(this._editFooter_Click);
            // 
            // ImagePrinterView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this._editFooter);
            this.Controls.Add(this._editHeader);
            this.Controls.Add(this._printerNameLabel);
            this.Controls.Add(this._footerText);
            this.Controls.Add(this._headerText);
            this.Controls.Add(this._printFooter);
            this.Controls.Add(this._printHeader);
            this.Controls.Add(this._printPreview);
            this.Controls.Add(this._print);
            this.Controls.Add(this._selectPrinter);
            this.Controls.Add(this._printerName);
            this.Controls.Add(this._pageSetup);
            this.Controls.Add(this._cancel);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImagePrinterView";
            this.Shadow = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this._cancel, 0);
            this.Controls.SetChildIndex(this._pageSetup, 0);
            this.Controls.SetChildIndex(this._printerName, 0);
            this.Controls.SetChildIndex(this._selectPrinter, 0);
            this.Controls.SetChildIndex(this._print, 0);
            this.Controls.SetChildIndex(this._printPreview, 0);
            this.Controls.SetChildIndex(this._printHeader, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this._printFooter, 0);
            this.Controls.SetChildIndex(this._headerText, 0);
            this.Controls.SetChildIndex(this._footerText, 0);
            this.Controls.SetChildIndex(this._printerNameLabel, 0);
            this.Controls.SetChildIndex(this._editHeader, 0);
            this.Controls.SetChildIndex(this._editFooter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#endregion

		#region data members

		/// <summary>
		/// used for autogeneration and handling empty component events
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// this allows us to alter our pagesetup
		/// </summary>
		private RALVONOButton _pageSetup;

		/// <summary>
		/// once pressed, the printing options are cancelled
		/// </summary>
		private RALVONOButton _cancel;

		/// <summary>
		/// if this is selected, the printing will be started
		/// </summary>
		private RALVONOButton _print;

		/// <summary>
		/// We can select our own printer via this button
		/// </summary>
		private RALVONOButton _selectPrinter;

		/// <summary>
		/// this will cause a print preview dialog to be shown
		/// </summary>
		private RALVONOButton _printPreview;

		/// <summary>
		/// this control will give us the name of the printer we are printing to
		/// </summary>
		private RALVONOTextBox _printerName;

		/// <summary>
		/// if this is true, the header checkbox is checked
		/// </summary>
		private RALVONOCheckBox _printHeader;

		/// <summary>
		/// if this is checked, the footer is checked
		/// </summary>
		private RALVONOCheckBox _printFooter;

		/// <summary>
		/// will contain the definition of the header
		/// </summary>
		private System.Windows.Forms.TextBox _headerText;

		/// <summary>
		/// will contain the definition of the footer
		/// </summary>
		private System.Windows.Forms.TextBox _footerText;

		/// <summary>
		/// printername
		/// </summary>
		private RALVONOLabel _printerNameLabel;

		/// <summary>
		/// will call an edit dialog to edit the header
		/// </summary>
		private RALVONOButton _editHeader;

		/// <summary>
		/// will call an edit dialog to edit the footer
		/// </summary>
		private RALVONOButton _editFooter;
		#endregion
	}

	/// <summary>
	/// this class will contain info about the checkbox that was changed	
	/// </summary>
	public class PrintCheckboxChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// The state of the checkbox 
		/// </summary>
		public bool State;

		/// <summary>
		/// the constructor used
		/// </summary>
		/// <param name="state">the state of the checkbox</param>
		public PrintCheckboxChangedEventArgs(bool state) { this.State = state; }
	}

}
