/*
 * A settings form whose tab page holds two groups: a thumbnail-size combo box kept in step with a
 * preview thumbnail, and an archive file path shown shortened in a text box with the full path as
 * a tooltip. The constructor builds the controls, then loads localized size labels, fills the
 * combo box and selects the large size. Combo selection and preview size are mapped both ways
 * through the four label strings, so they must stay distinct. The browse button lets the user pick
 * an archive file and stores it through the same property setter a caller uses.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using VelmeTro.Framework.Resources ;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	public class GalleryPreferencesControl : System.Windows.Forms.Form
	{
		#region Private fields

		/// <summary>
		/// The four size labels come from the resource strings and are the only keys used to map
		/// combo items to sizes and back.
		/// </summary>
		private string miniThumbnailText;
		private string smallThumbnailText;
		private string normalThumbnailText;
		private string largeThumbnailText;

		#endregion
		#region private WinForms designer fields
		private VelmeTro.GUI.RALVONOControlPanel ralvonoControlPanelThumbnailPreferences;
		private VelmeTro.GUI.RALVONOControlPanel ralvonoControlPanelIMPreferences;
		private VelmeTro.GUI.RALVONOComboBox ralvonoComboBoxThumbnailSize;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabelThumbnailSize;
		internal VelmeTro.GUI.RALVONOThumbnail ralvonoThumbnailPreview;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabelIMAcrhive;
		private VelmeTro.GUI.RALVONOTextBox ralvonoTextBoxIMArchive;
		private VelmeTro.GUI.RALVONOButton ralvonoButtonBrowseIMArchive;
		private VelmeTro.GUI.RALVONOTabControl ralvonoTabControlGallery;
		private System.Windows.Forms.TabPage tabPageGallerySettings;
		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		/// Holds both the full archive path and its shortened display text.
		/// </summary>
		private TrimFolder imArchive;
		/// <summary>
		/// Created in InitialiseThumbnailOptions, so the archive setter works only after the
		/// constructor has run.
		/// </summary>
		private System.Windows.Forms.ToolTip m_tooltip;
		
		#region PREFERENCE_PROPERTIES
		
		/// <summary>
		/// Exposes the settings tab page so another container can host these controls.
		/// </summary>
		internal TabPage PreferencePage
		{
			get{return this.tabPageGallerySettings;}
		}
		
		#region Thumbnails management
		private void InitialiseThumbnailOptions()
		{
			// Must run after InitializeComponent, because it fills the combo box and sets the
			// preview created there.
			ResourceManager resManager = new ResourceManager("VelmeTro.Framework.Resources.ImageGalleryStrings", System.Reflection.Assembly.GetExecutingAssembly());

			this.miniThumbnailText = resManager.GetString("MiniThumb");
			this.smallThumbnailText = resManager.GetString("SmallThumb");
			this.normalThumbnailText = resManager.GetString("NormalThumb");
			this.largeThumbnailText = resManager.GetString("LargeThumb");

			this.ralvonoComboBoxThumbnailSize.Items.AddRange
				(new string[] 
				 {miniThumbnailText, smallThumbnailText, normalThumbnailText, largeThumbnailText}
					);

			// The preview is set to Large before the combo selection, so both start on the large
			// size.
			this.ralvonoThumbnailPreview.SizeType = GUI.ThumbnailSize.Large;
			this.ralvonoComboBoxThumbnailSize.SelectedIndex = 
				this.ralvonoComboBoxThumbnailSize.Items.IndexOf(largeThumbnailText);

			this.ralvonoThumbnailPreview.Location = new System.Drawing.Point(36, 32);
			
			m_tooltip = new ToolTip();

		}
		public GUI.ThumbnailSize PreferredThumbnailSize
		{
			get{return ralvonoThumbnailPreview.SizeType;}
			set
			{
				ralvonoThumbnailPreview.SizeType = value;
				MatchSelectedItemToThumbnailSize();
			}
		}
		private void MatchSelectedItemToThumbnailSize()
		{
			GUI.ThumbnailSize thumbnailSize = this.ralvonoThumbnailPreview.SizeType;
			this.ralvonoComboBoxThumbnailSize.SelectedIndex = 
				this.ralvonoComboBoxThumbnailSize.Items.IndexOf(this.GetMatchingText(thumbnailSize));
		}
		
		private void MatchThumbnailSizeToSelectedItem()
		{
			string selectedText = (string)this.ralvonoComboBoxThumbnailSize.SelectedItem;
			this.ralvonoThumbnailPreview.SizeType = this.GetMatchingSize(selectedText);
		}

		/// <summary>
		/// Mini maps to the mini label, MiniList to the small label, Medium to normal and Large to
		/// large; any other size gives an empty string, which matches no combo item.
		/// </summary>
		internal string GetMatchingText(GUI.ThumbnailSize thumbnailSize)
		{
			string result = "";
			if (thumbnailSize == GUI.ThumbnailSize.Mini)
				result = this.miniThumbnailText;
			else if (thumbnailSize == GUI.ThumbnailSize.MiniList)  
				result = this.smallThumbnailText;
			else if (thumbnailSize == GUI.ThumbnailSize.Medium)
				result = this.normalThumbnailText;
			else if (thumbnailSize == GUI.ThumbnailSize.Large)
				result = this.largeThumbnailText;
			return result;
		}

		/// <summary>
		/// Labels are compared by value in mini, small, normal, large order; text that matches none
		/// of them, such as a null selection, falls back to Large.
		/// </summary>
		internal GUI.ThumbnailSize GetMatchingSize(string selectedItem)
		{
			GUI.ThumbnailSize result = GUI.ThumbnailSize.Large;
			if (selectedItem == this.miniThumbnailText)
				result = GUI.ThumbnailSize.Mini;
			else if (selectedItem == this.smallThumbnailText)
				result = GUI.ThumbnailSize.MiniList;
			else if (selectedItem == this.normalThumbnailText)
				result = GUI.ThumbnailSize.Medium;
			else if (selectedItem == this.largeThumbnailText)
				result = GUI.ThumbnailSize.Large;
			return result;
		}


		/// <summary>
		/// Wired in InitializeComponent; every change of the combo selection resizes the preview.
		/// </summary>
		private void ralvonoComboBoxThumbnailSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.MatchThumbnailSizeToSelectedItem();
		}


		#endregion

		#region IM archive management

		public string PreferredIMArchive
		{
			get{return this.imArchive.FullFolder;}
			set 
			{
				// The shortened text is worked out against the archive text box.
				this.imArchive = new TrimFolder(value, TrimFolder.TrimFolderText(value, ralvonoTextBoxIMArchive));
				this.ralvonoTextBoxIMArchive.Text = imArchive.TrimmedFolder;
				// The box shows only the shortened path, so the full path is offered as its
				// tooltip.
				m_tooltip.SetToolTip(this.ralvonoTextBoxIMArchive, imArchive.FullFolder);
			}
		}

		#endregion
		
		#endregion PREFERENCE_PROPERTIES

		public GalleryPreferencesControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitialiseThumbnailOptions();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( GalleryPreferencesControl ) );
			this.ralvonoControlPanelThumbnailPreferences = new VelmeTro.GUI.RALVONOControlPanel();
			this.ralvonoThumbnailPreview = new VelmeTro.GUI.RALVONOThumbnail();
			this.ralvonoLabelThumbnailSize = new VelmeTro.GUI.RALVONOLabel();
			this.ralvonoComboBoxThumbnailSize = new VelmeTro.GUI.RALVONOComboBox();
			this.ralvonoControlPanelIMPreferences = new VelmeTro.GUI.RALVONOControlPanel();
			this.ralvonoTextBoxIMArchive = new VelmeTro.GUI.RALVONOTextBox();
			this.ralvonoButtonBrowseIMArchive = new VelmeTro.GUI.RALVONOButton();
			this.ralvonoLabelIMAcrhive = new VelmeTro.GUI.RALVONOLabel();
			this.ralvonoTabControlGallery = new VelmeTro.GUI.RALVONOTabControl();
			this.tabPageGallerySettings = new System.Windows.Forms.TabPage();
			this.ralvonoControlPanelThumbnailPreferences.SuspendLayout();
			this.ralvonoControlPanelIMPreferences.SuspendLayout();
			this.ralvonoTabControlGallery.SuspendLayout();
			this.tabPageGallerySettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// ralvonoControlPanelThumbnailPreferences
			// 
			this.ralvonoControlPanelThumbnailPreferences.AccessibleDescription = resources.GetString( "ralvonoControlPanelThumbnailPreferences.AccessibleDescription" );
			this.ralvonoControlPanelThumbnailPreferences.AccessibleName = resources.GetString( "ralvonoControlPanelThumbnailPreferences.AccessibleName" );
			this.ralvonoControlPanelThumbnailPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Anchor" )));
			this.ralvonoControlPanelThumbnailPreferences.Animation = true;
			this.ralvonoControlPanelThumbnailPreferences.AutoScroll = ((bool)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.AutoScroll" )));
			this.ralvonoControlPanelThumbnailPreferences.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.AutoScrollMargin" )));
			this.ralvonoControlPanelThumbnailPreferences.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.AutoScrollMinSize" )));
			this.ralvonoControlPanelThumbnailPreferences.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)) );
			this.ralvonoControlPanelThumbnailPreferences.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.BackgroundImage" )));
			this.ralvonoControlPanelThumbnailPreferences.CaptionLine = true;
			this.ralvonoControlPanelThumbnailPreferences.Controls.Add( this.ralvonoThumbnailPreview );
			this.ralvonoControlPanelThumbnailPreferences.Controls.Add( this.ralvonoLabelThumbnailSize );
			this.ralvonoControlPanelThumbnailPreferences.Controls.Add( this.ralvonoComboBoxThumbnailSize );
			this.ralvonoControlPanelThumbnailPreferences.CornerType = VelmeTro.GUI.RoundedCorner.TopRight;
			this.ralvonoControlPanelThumbnailPreferences.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Dock" )));
			this.ralvonoControlPanelThumbnailPreferences.Enabled = ((bool)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Enabled" )));
			this.ralvonoControlPanelThumbnailPreferences.ExtendedHeight = 248;
			this.ralvonoControlPanelThumbnailPreferences.Floating = false;
			this.ralvonoControlPanelThumbnailPreferences.FloatingState = false;
			this.ralvonoControlPanelThumbnailPreferences.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Font" )));
			this.ralvonoControlPanelThumbnailPreferences.HelpIcon = false;
			this.ralvonoControlPanelThumbnailPreferences.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.ImeMode" )));
			this.ralvonoControlPanelThumbnailPreferences.RALVONOContextMenu = null;
			this.ralvonoControlPanelThumbnailPreferences.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Location" )));
			this.ralvonoControlPanelThumbnailPreferences.MdiParent = null;
			this.ralvonoControlPanelThumbnailPreferences.Name = "ralvonoControlPanelThumbnailPreferences";
			this.ralvonoControlPanelThumbnailPreferences.Owner = null;
			this.ralvonoControlPanelThumbnailPreferences.PanelState = VelmeTro.GUI.ControlPanelState.Normalized;
			this.ralvonoControlPanelThumbnailPreferences.PanelStyle = VelmeTro.GUI.ControlPanelStyle.StandardGIS;
			this.ralvonoControlPanelThumbnailPreferences.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.RightToLeft" )));
			this.ralvonoControlPanelThumbnailPreferences.ShowInTaskbar = false;
			this.ralvonoControlPanelThumbnailPreferences.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Size" )));
			this.ralvonoControlPanelThumbnailPreferences.Steps = 3;
			this.ralvonoControlPanelThumbnailPreferences.TabIndex = ((int)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.TabIndex" )));
			this.ralvonoControlPanelThumbnailPreferences.Text = resources.GetString( "ralvonoControlPanelThumbnailPreferences.Text" );
			this.ralvonoControlPanelThumbnailPreferences.TopMost = false;
			this.ralvonoControlPanelThumbnailPreferences.Visible = ((bool)(resources.GetObject( "ralvonoControlPanelThumbnailPreferences.Visible" )));
			// 
			// ralvonoThumbnailPreview
			// 
			this.ralvonoThumbnailPreview.AccessibleDescription = resources.GetString( "ralvonoThumbnailPreview.AccessibleDescription" );
			this.ralvonoThumbnailPreview.AccessibleName = resources.GetString( "ralvonoThumbnailPreview.AccessibleName" );
			this.ralvonoThumbnailPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoThumbnailPreview.Anchor" )));
			this.ralvonoThumbnailPreview.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)) );
			this.ralvonoThumbnailPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoThumbnailPreview.BackgroundImage" )));
			this.ralvonoThumbnailPreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoThumbnailPreview.Dock" )));
			this.ralvonoThumbnailPreview.Enabled = ((bool)(resources.GetObject( "ralvonoThumbnailPreview.Enabled" )));
			this.ralvonoThumbnailPreview.FixedBorder = false;
			this.ralvonoThumbnailPreview.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoThumbnailPreview.Font" )));
			this.ralvonoThumbnailPreview.FormatName = resources.GetString( "ralvonoThumbnailPreview.FormatName" );
			this.ralvonoThumbnailPreview.Image = ((System.Drawing.Image)(resources.GetObject( "ralvonoThumbnailPreview.Image" )));
			this.ralvonoThumbnailPreview.ImageHeight = 100;
			this.ralvonoThumbnailPreview.ImageName = resources.GetString( "this.ralvonoThumbnailPreview.ImageName" );
			this.ralvonoThumbnailPreview.ImageWidth = 100;
			this.ralvonoThumbnailPreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoThumbnailPreview.ImeMode" )));
			this.ralvonoThumbnailPreview.Index = 0;
			this.ralvonoThumbnailPreview.IsActive = false;
			this.ralvonoThumbnailPreview.IsSelectable = true;
			this.ralvonoThumbnailPreview.IsVisible = true;
			this.ralvonoThumbnailPreview.RALVONOContextMenu = null;
			this.ralvonoThumbnailPreview.Name = "ralvonoThumbnailPreview";
			this.ralvonoThumbnailPreview.OldIndex = 0;
			this.ralvonoThumbnailPreview.PaddingHorizontal = 10;
			this.ralvonoThumbnailPreview.PaddingVertical = 10;
			this.ralvonoThumbnailPreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoThumbnailPreview.RightToLeft" )));
			this.ralvonoThumbnailPreview.Selected = false;
			this.ralvonoThumbnailPreview.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoThumbnailPreview.Size" )));
			this.ralvonoThumbnailPreview.SizeType = VelmeTro.GUI.ThumbnailSize.Large;
			this.ralvonoThumbnailPreview.TabIndex = ((int)(resources.GetObject( "ralvonoThumbnailPreview.TabIndex" )));
			this.ralvonoThumbnailPreview.TabStop = false;
			this.ralvonoThumbnailPreview.Text = resources.GetString( "ralvonoThumbnailPreview.Text" );
			this.ralvonoThumbnailPreview.ThumbOwner = null;
			this.ralvonoThumbnailPreview.TooltipText = null;
			this.ralvonoThumbnailPreview.Visible = ((bool)(resources.GetObject( "ralvonoThumbnailPreview.Visible" )));
			// 
			// ralvonoLabelThumbnailSize
			// 
			this.ralvonoLabelThumbnailSize.AccessibleDescription = resources.GetString( "ralvonoLabelThumbnailSize.AccessibleDescription" );
			this.ralvonoLabelThumbnailSize.AccessibleName = resources.GetString( "ralvonoLabelThumbnailSize.AccessibleName" );
			this.ralvonoLabelThumbnailSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoLabelThumbnailSize.Anchor" )));
			this.ralvonoLabelThumbnailSize.AutoSize = ((bool)(resources.GetObject( "ralvonoLabelThumbnailSize.AutoSize" )));
			this.ralvonoLabelThumbnailSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoLabelThumbnailSize.Dock" )));
			this.ralvonoLabelThumbnailSize.Enabled = ((bool)(resources.GetObject( "ralvonoLabelThumbnailSize.Enabled" )));
			this.ralvonoLabelThumbnailSize.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoLabelThumbnailSize.Font" )));
			this.ralvonoLabelThumbnailSize.Image = ((System.Drawing.Image)(resources.GetObject( "ralvonoLabelThumbnailSize.Image" )));
			this.ralvonoLabelThumbnailSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoLabelThumbnailSize.ImageAlign" )));
			this.ralvonoLabelThumbnailSize.ImageIndex = ((int)(resources.GetObject( "ralvonoLabelThumbnailSize.ImageIndex" )));
			this.ralvonoLabelThumbnailSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoLabelThumbnailSize.ImeMode" )));
			this.ralvonoLabelThumbnailSize.RALVONOContextMenu = null;
			this.ralvonoLabelThumbnailSize.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoLabelThumbnailSize.Location" )));
			this.ralvonoLabelThumbnailSize.Name = "ralvonoLabelThumbnailSize";
			this.ralvonoLabelThumbnailSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoLabelThumbnailSize.RightToLeft" )));
			this.ralvonoLabelThumbnailSize.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoLabelThumbnailSize.Size" )));
			this.ralvonoLabelThumbnailSize.TabIndex = ((int)(resources.GetObject( "ralvonoLabelThumbnailSize.TabIndex" )));
			this.ralvonoLabelThumbnailSize.Text = resources.GetString( "ralvonoLabelThumbnailSize.Text" );
			this.ralvonoLabelThumbnailSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoLabelThumbnailSize.TextAlign" )));
			this.ralvonoLabelThumbnailSize.Visible = ((bool)(resources.GetObject( "ralvonoLabelThumbnailSize.Visible" )));
			// 
			// ralvonoComboBoxThumbnailSize
			// 
			this.ralvonoComboBoxThumbnailSize.AccessibleDescription = resources.GetString( "ralvonoComboBoxThumbnailSize.AccessibleDescription" );
			this.ralvonoComboBoxThumbnailSize.AccessibleName = resources.GetString( "ralvonoComboBoxThumbnailSize.AccessibleName" );
			this.ralvonoComboBoxThumbnailSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Anchor" )));
			this.ralvonoComboBoxThumbnailSize.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)) );
			this.ralvonoComboBoxThumbnailSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoComboBoxThumbnailSize.BackgroundImage" )));
			this.ralvonoComboBoxThumbnailSize.DataSource = null;
			this.ralvonoComboBoxThumbnailSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Dock" )));
			this.ralvonoComboBoxThumbnailSize.Enabled = ((bool)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Enabled" )));
			this.ralvonoComboBoxThumbnailSize.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Font" )));
			this.ralvonoComboBoxThumbnailSize.ForeColor = System.Drawing.Color.White;
			this.ralvonoComboBoxThumbnailSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoComboBoxThumbnailSize.ImeMode" )));
			this.ralvonoComboBoxThumbnailSize.ItemHeight = 13;
			this.ralvonoComboBoxThumbnailSize.RALVONOContextMenu = null;
			this.ralvonoComboBoxThumbnailSize.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Location" )));
			this.ralvonoComboBoxThumbnailSize.MaxDropDownItem = 6;
			this.ralvonoComboBoxThumbnailSize.Name = "ralvonoComboBoxThumbnailSize";
			this.ralvonoComboBoxThumbnailSize.ReadOnly = false;
			this.ralvonoComboBoxThumbnailSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoComboBoxThumbnailSize.RightToLeft" )));
			this.ralvonoComboBoxThumbnailSize.SelectedIndex = -1;
			this.ralvonoComboBoxThumbnailSize.SelectedItem = null;
			this.ralvonoComboBoxThumbnailSize.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Size" )));
			this.ralvonoComboBoxThumbnailSize.TabIndex = ((int)(resources.GetObject( "ralvonoComboBoxThumbnailSize.TabIndex" )));
			this.ralvonoComboBoxThumbnailSize.Text = resources.GetString( "ralvonoComboBoxThumbnailSize.Text" );
			this.ralvonoComboBoxThumbnailSize.Visible = ((bool)(resources.GetObject( "ralvonoComboBoxThumbnailSize.Visible" )));
			this.ralvonoComboBoxThumbnailSize.SelectedIndexChanged += new System.EventHandler( this.ralvonoComboBoxThumbnailSize_SelectedIndexChanged );
			// 
			// ralvonoControlPanelIMPreferences
			// 
			this.ralvonoControlPanelIMPreferences.AccessibleDescription = resources.GetString( "ralvonoControlPanelIMPreferences.AccessibleDescription" );
			this.ralvonoControlPanelIMPreferences.AccessibleName = resources.GetString( "ralvonoControlPanelIMPreferences.AccessibleName" );
			this.ralvonoControlPanelIMPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoControlPanelIMPreferences.Anchor" )));
			this.ralvonoControlPanelIMPreferences.Animation = true;
			this.ralvonoControlPanelIMPreferences.AutoScroll = ((bool)(resources.GetObject( "ralvonoControlPanelIMPreferences.AutoScroll" )));
			this.ralvonoControlPanelIMPreferences.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelIMPreferences.AutoScrollMargin" )));
			this.ralvonoControlPanelIMPreferences.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelIMPreferences.AutoScrollMinSize" )));
			this.ralvonoControlPanelIMPreferences.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)) );
			this.ralvonoControlPanelIMPreferences.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoControlPanelIMPreferences.BackgroundImage" )));
			this.ralvonoControlPanelIMPreferences.CaptionLine = true;
			this.ralvonoControlPanelIMPreferences.Controls.Add( this.ralvonoTextBoxIMArchive );
			this.ralvonoControlPanelIMPreferences.Controls.Add( this.ralvonoButtonBrowseIMArchive );
			this.ralvonoControlPanelIMPreferences.Controls.Add( this.ralvonoLabelIMAcrhive );
			this.ralvonoControlPanelIMPreferences.CornerType = VelmeTro.GUI.RoundedCorner.TopRight;
			this.ralvonoControlPanelIMPreferences.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoControlPanelIMPreferences.Dock" )));
			this.ralvonoControlPanelIMPreferences.Enabled = ((bool)(resources.GetObject( "ralvonoControlPanelIMPreferences.Enabled" )));
			this.ralvonoControlPanelIMPreferences.ExtendedHeight = 112;
			this.ralvonoControlPanelIMPreferences.Floating = false;
			this.ralvonoControlPanelIMPreferences.FloatingState = false;
			this.ralvonoControlPanelIMPreferences.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoControlPanelIMPreferences.Font" )));
			this.ralvonoControlPanelIMPreferences.HelpIcon = false;
			this.ralvonoControlPanelIMPreferences.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoControlPanelIMPreferences.ImeMode" )));
			this.ralvonoControlPanelIMPreferences.RALVONOContextMenu = null;
			this.ralvonoControlPanelIMPreferences.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoControlPanelIMPreferences.Location" )));
			this.ralvonoControlPanelIMPreferences.MdiParent = null;
			this.ralvonoControlPanelIMPreferences.Name = "ralvonoControlPanelIMPreferences";
			this.ralvonoControlPanelIMPreferences.Owner = null;
			this.ralvonoControlPanelIMPreferences.PanelState = VelmeTro.GUI.ControlPanelState.Normalized;
			this.ralvonoControlPanelIMPreferences.PanelStyle = VelmeTro.GUI.ControlPanelStyle.StandardGIS;
			this.ralvonoControlPanelIMPreferences.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoControlPanelIMPreferences.RightToLeft" )));
			this.ralvonoControlPanelIMPreferences.ShowInTaskbar = false;
			this.ralvonoControlPanelIMPreferences.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoControlPanelIMPreferences.Size" )));
			this.ralvonoControlPanelIMPreferences.Steps = 3;
			this.ralvonoControlPanelIMPreferences.TabIndex = ((int)(resources.GetObject( "ralvonoControlPanelIMPreferences.TabIndex" )));
			this.ralvonoControlPanelIMPreferences.Text = resources.GetString( "ralvonoControlPanelIMPreferences.Text" );
			this.ralvonoControlPanelIMPreferences.TopMost = false;
			this.ralvonoControlPanelIMPreferences.Visible = ((bool)(resources.GetObject( "ralvonoControlPanelIMPreferences.Visible" )));
			// 
			// ralvonoTextBoxIMArchive
			// 
			this.ralvonoTextBoxIMArchive.AccessibleDescription = resources.GetString( "ralvonoTextBoxIMArchive.AccessibleDescription" );
			this.ralvonoTextBoxIMArchive.AccessibleName = resources.GetString( "ralvonoTextBoxIMArchive.AccessibleName" );
			this.ralvonoTextBoxIMArchive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoTextBoxIMArchive.Anchor" )));
			this.ralvonoTextBoxIMArchive.AutoSize = ((bool)(resources.GetObject( "ralvonoTextBoxIMArchive.AutoSize" )));
			this.ralvonoTextBoxIMArchive.AutoSubmit = true;
			this.ralvonoTextBoxIMArchive.BackColor = System.Drawing.Color.White;
			this.ralvonoTextBoxIMArchive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoTextBoxIMArchive.BackgroundImage" )));
			this.ralvonoTextBoxIMArchive.Border = true;
			this.ralvonoTextBoxIMArchive.BorderColorBottom = System.Drawing.Color.FromArgb( ((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)) );
			this.ralvonoTextBoxIMArchive.BorderColorTop = System.Drawing.Color.FromArgb( ((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)) );
			this.ralvonoTextBoxIMArchive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoTextBoxIMArchive.Dock" )));
			this.ralvonoTextBoxIMArchive.Enabled = ((bool)(resources.GetObject( "ralvonoTextBoxIMArchive.Enabled" )));
			this.ralvonoTextBoxIMArchive.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoTextBoxIMArchive.Font" )));
			this.ralvonoTextBoxIMArchive.ForeColor = System.Drawing.Color.Black;
			this.ralvonoTextBoxIMArchive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoTextBoxIMArchive.ImeMode" )));
			this.ralvonoTextBoxIMArchive.RALVONOContextMenu = null;
			this.ralvonoTextBoxIMArchive.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoTextBoxIMArchive.Location" )));
			this.ralvonoTextBoxIMArchive.MaxLength = ((int)(resources.GetObject( "ralvonoTextBoxIMArchive.MaxLength" )));
			this.ralvonoTextBoxIMArchive.Multiline = ((bool)(resources.GetObject( "ralvonoTextBoxIMArchive.Multiline" )));
			this.ralvonoTextBoxIMArchive.Name = "ralvonoTextBoxIMArchive";
			this.ralvonoTextBoxIMArchive.PasswordChar = ((char)(resources.GetObject( "ralvonoTextBoxIMArchive.PasswordChar" )));
			this.ralvonoTextBoxIMArchive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoTextBoxIMArchive.RightToLeft" )));
			this.ralvonoTextBoxIMArchive.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject( "ralvonoTextBoxIMArchive.ScrollBars" )));
			this.ralvonoTextBoxIMArchive.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoTextBoxIMArchive.Size" )));
			this.ralvonoTextBoxIMArchive.SubmitInterval = 2000;
			this.ralvonoTextBoxIMArchive.TabIndex = ((int)(resources.GetObject( "ralvonoTextBoxIMArchive.TabIndex" )));
			this.ralvonoTextBoxIMArchive.Text = resources.GetString( "ralvonoTextBoxIMArchive.Text" );
			this.ralvonoTextBoxIMArchive.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject( "ralvonoTextBoxIMArchive.TextAlign" )));
			this.ralvonoTextBoxIMArchive.Visible = ((bool)(resources.GetObject( "ralvonoTextBoxIMArchive.Visible" )));
			this.ralvonoTextBoxIMArchive.WordWrap = ((bool)(resources.GetObject( "ralvonoTextBoxIMArchive.WordWrap" )));
			// 
			// ralvonoButtonBrowseIMArchive
			// 
			this.ralvonoButtonBrowseIMArchive.AccessibleDescription = resources.GetString( "ralvonoButtonBrowseIMArchive.AccessibleDescription" );
			this.ralvonoButtonBrowseIMArchive.AccessibleName = resources.GetString( "ralvonoButtonBrowseIMArchive.AccessibleName" );
			this.ralvonoButtonBrowseIMArchive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Anchor" )));
			this.ralvonoButtonBrowseIMArchive.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)) );
			this.ralvonoButtonBrowseIMArchive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Dock" )));
			this.ralvonoButtonBrowseIMArchive.Enabled = ((bool)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Enabled" )));
			this.ralvonoButtonBrowseIMArchive.FixAlignment = true;
			this.ralvonoButtonBrowseIMArchive.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
			this.ralvonoButtonBrowseIMArchive.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Font" )));
			this.ralvonoButtonBrowseIMArchive.ForeColor = System.Drawing.Color.FromArgb( ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)) );
			this.ralvonoButtonBrowseIMArchive.Image = ((System.Drawing.Image)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Image" )));
			this.ralvonoButtonBrowseIMArchive.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoButtonBrowseIMArchive.ImageAlign" )));
			this.ralvonoButtonBrowseIMArchive.ImageIndex = ((int)(resources.GetObject( "ralvonoButtonBrowseIMArchive.ImageIndex" )));
			this.ralvonoButtonBrowseIMArchive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoButtonBrowseIMArchive.ImeMode" )));
			this.ralvonoButtonBrowseIMArchive.RALVONOContextMenu = null;
			this.ralvonoButtonBrowseIMArchive.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Location" )));
			this.ralvonoButtonBrowseIMArchive.Name = "ralvonoButtonBrowseIMArchive";
			this.ralvonoButtonBrowseIMArchive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoButtonBrowseIMArchive.RightToLeft" )));
			this.ralvonoButtonBrowseIMArchive.SecondTextLine = "";
			this.ralvonoButtonBrowseIMArchive.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Size" )));
			this.ralvonoButtonBrowseIMArchive.TabIndex = ((int)(resources.GetObject( "ralvonoButtonBrowseIMArchive.TabIndex" )));
			this.ralvonoButtonBrowseIMArchive.Text = resources.GetString( "ralvonoButtonBrowseIMArchive.Text" );
			this.ralvonoButtonBrowseIMArchive.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoButtonBrowseIMArchive.TextAlign" )));
			this.ralvonoButtonBrowseIMArchive.Valid = false;
			this.ralvonoButtonBrowseIMArchive.Visible = ((bool)(resources.GetObject( "ralvonoButtonBrowseIMArchive.Visible" )));
			this.ralvonoButtonBrowseIMArchive.Click += new System.EventHandler(this.ralvonoButtonBrowseIMArchive_Click);
			// 
			// ralvonoLabelIMAcrhive
			// 
			this.ralvonoLabelIMAcrhive.AccessibleDescription = resources.GetString( "ralvonoLabelIMAcrhive.AccessibleDescription" );
			this.ralvonoLabelIMAcrhive.AccessibleName = resources.GetString( "ralvonoLabelIMAcrhive.AccessibleName" );
			this.ralvonoLabelIMAcrhive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoLabelIMAcrhive.Anchor" )));
			this.ralvonoLabelIMAcrhive.AutoSize = ((bool)(resources.GetObject( "ralvonoLabelIMAcrhive.AutoSize" )));
			this.ralvonoLabelIMAcrhive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoLabelIMAcrhive.Dock" )));
			this.ralvonoLabelIMAcrhive.Enabled = ((bool)(resources.GetObject( "ralvonoLabelIMAcrhive.Enabled" )));
			this.ralvonoLabelIMAcrhive.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoLabelIMAcrhive.Font" )));
			this.ralvonoLabelIMAcrhive.Image = ((System.Drawing.Image)(resources.GetObject( "ralvonoLabelIMAcrhive.Image" )));
			this.ralvonoLabelIMAcrhive.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoLabelIMAcrhive.ImageAlign" )));
			this.ralvonoLabelIMAcrhive.ImageIndex = ((int)(resources.GetObject( "ralvonoLabelIMAcrhive.ImageIndex" )));
			this.ralvonoLabelIMAcrhive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoLabelIMAcrhive.ImeMode" )));
			this.ralvonoLabelIMAcrhive.RALVONOContextMenu = null;
			this.ralvonoLabelIMAcrhive.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoLabelIMAcrhive.Location" )));
			this.ralvonoLabelIMAcrhive.Name = "ralvonoLabelIMAcrhive";
			this.ralvonoLabelIMAcrhive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoLabelIMAcrhive.RightToLeft" )));
			this.ralvonoLabelIMAcrhive.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoLabelIMAcrhive.Size" )));
			this.ralvonoLabelIMAcrhive.TabIndex = ((int)(resources.GetObject( "ralvonoLabelIMAcrhive.TabIndex" )));
			this.ralvonoLabelIMAcrhive.Text = resources.GetString( "ralvonoLabelIMAcrhive.Text" );
			this.ralvonoLabelIMAcrhive.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject( "ralvonoLabelIMAcrhive.TextAlign" )));
			this.ralvonoLabelIMAcrhive.Visible = ((bool)(resources.GetObject( "ralvonoLabelIMAcrhive.Visible" )));
			// 
			// ralvonoTabControlGallery
			// 
			this.ralvonoTabControlGallery.AccessibleDescription = resources.GetString( "ralvonoTabControlGallery.AccessibleDescription" );
			this.ralvonoTabControlGallery.AccessibleName = resources.GetString( "ralvonoTabControlGallery.AccessibleName" );
			this.ralvonoTabControlGallery.AdditionalButton = false;
			this.ralvonoTabControlGallery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "ralvonoTabControlGallery.Anchor" )));
			this.ralvonoTabControlGallery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "ralvonoTabControlGallery.BackgroundImage" )));
			this.ralvonoTabControlGallery.Controls.Add( this.tabPageGallerySettings );
			this.ralvonoTabControlGallery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "ralvonoTabControlGallery.Dock" )));
			this.ralvonoTabControlGallery.Enabled = ((bool)(resources.GetObject( "ralvonoTabControlGallery.Enabled" )));
			this.ralvonoTabControlGallery.Font = ((System.Drawing.Font)(resources.GetObject( "ralvonoTabControlGallery.Font" )));
			this.ralvonoTabControlGallery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "ralvonoTabControlGallery.ImeMode" )));
			this.ralvonoTabControlGallery.ItemSize = ((System.Drawing.Size)(resources.GetObject( "ralvonoTabControlGallery.ItemSize" )));
			this.ralvonoTabControlGallery.RALVONOContextMenu = null;
			this.ralvonoTabControlGallery.Location = ((System.Drawing.Point)(resources.GetObject( "ralvonoTabControlGallery.Location" )));
			this.ralvonoTabControlGallery.Name = "ralvonoTabControlGallery";
			this.ralvonoTabControlGallery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "ralvonoTabControlGallery.RightToLeft" )));
			this.ralvonoTabControlGallery.SelectedIndex = 0;
			this.ralvonoTabControlGallery.ShowToolTips = ((bool)(resources.GetObject( "ralvonoTabControlGallery.ShowToolTips" )));
			this.ralvonoTabControlGallery.Size = ((System.Drawing.Size)(resources.GetObject( "ralvonoTabControlGallery.Size" )));
			this.ralvonoTabControlGallery.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.ralvonoTabControlGallery.TabIndex = ((int)(resources.GetObject( "ralvonoTabControlGallery.TabIndex" )));
			this.ralvonoTabControlGallery.Text = resources.GetString( "ralvonoTabControlGallery.Text" );
			this.ralvonoTabControlGallery.Visible = ((bool)(resources.GetObject( "ralvonoTabControlGallery.Visible" )));
			// 
			// tabPageGallerySettings
			// 
			this.tabPageGallerySettings.AccessibleDescription = resources.GetString( "tabPageGallerySettings.AccessibleDescription" );
			this.tabPageGallerySettings.AccessibleName = resources.GetString( "tabPageGallerySettings.AccessibleName" );
			this.tabPageGallerySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject( "tabPageGallerySettings.Anchor" )));
			this.tabPageGallerySettings.AutoScroll = ((bool)(resources.GetObject( "tabPageGallerySettings.AutoScroll" )));
			this.tabPageGallerySettings.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "tabPageGallerySettings.AutoScrollMargin" )));
			this.tabPageGallerySettings.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "tabPageGallerySettings.AutoScrollMinSize" )));
			this.tabPageGallerySettings.BackColor = System.Drawing.Color.FromArgb( ((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)) );
			this.tabPageGallerySettings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "tabPageGallerySettings.BackgroundImage" )));
			this.tabPageGallerySettings.Controls.Add( this.ralvonoControlPanelThumbnailPreferences );
			this.tabPageGallerySettings.Controls.Add( this.ralvonoControlPanelIMPreferences );
			this.tabPageGallerySettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject( "tabPageGallerySettings.Dock" )));
			this.tabPageGallerySettings.Enabled = ((bool)(resources.GetObject( "tabPageGallerySettings.Enabled" )));
			this.tabPageGallerySettings.Font = ((System.Drawing.Font)(resources.GetObject( "tabPageGallerySettings.Font" )));
			this.tabPageGallerySettings.ImageIndex = ((int)(resources.GetObject( "tabPageGallerySettings.ImageIndex" )));
			this.tabPageGallerySettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "tabPageGallerySettings.ImeMode" )));
			this.tabPageGallerySettings.Location = ((System.Drawing.Point)(resources.GetObject( "tabPageGallerySettings.Location" )));
			this.tabPageGallerySettings.Name = "tabPageGallerySettings";
			this.tabPageGallerySettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "tabPageGallerySettings.RightToLeft" )));
			this.tabPageGallerySettings.Size = ((System.Drawing.Size)(resources.GetObject( "tabPageGallerySettings.Size" )));
			this.tabPageGallerySettings.TabIndex = ((int)(resources.GetObject( "tabPageGallerySettings.TabIndex" )));
			this.tabPageGallerySettings.Text = resources.GetString( "tabPageGallerySettings.Text" );
			this.tabPageGallerySettings.ToolTipText = resources.GetString( "tabPageGallerySettings.ToolTipText" );
			this.tabPageGallerySettings.Visible = ((bool)(resources.GetObject( "tabPageGallerySettings.Visible" )));
			// 
			// GalleryPreferencesControl
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScaleBaseSize" )));
			this.AutoScroll = ((bool)(resources.GetObject( "$this.AutoScroll" )));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMargin" )));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject( "$this.AutoScrollMinSize" )));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject( "$this.BackgroundImage" )));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject( "$this.ClientSize" )));
			this.Controls.Add( this.ralvonoTabControlGallery );
			this.Enabled = ((bool)(resources.GetObject( "$this.Enabled" )));
			this.Font = ((System.Drawing.Font)(resources.GetObject( "$this.Font" )));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject( "$this.ImeMode" )));
			this.Location = ((System.Drawing.Point)(resources.GetObject( "$this.Location" )));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject( "$this.MaximumSize" )));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject( "$this.MinimumSize" )));
			this.Name = "GalleryPreferencesControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject( "$this.RightToLeft" )));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject( "$this.StartPosition" )));
			this.Text = resources.GetString( "$this.Text" );
			this.ralvonoControlPanelThumbnailPreferences.ResumeLayout( false );
			this.ralvonoControlPanelIMPreferences.ResumeLayout( false );
			this.ralvonoTabControlGallery.ResumeLayout( false );
			this.tabPageGallerySettings.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// The dialog opens in the current archive folder and accepts only an existing file; the
		/// archive is replaced only when the user confirms with OK, and cancelling leaves it
		/// unchanged.
		/// </summary>
		private void ralvonoButtonBrowseIMArchive_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.InitialDirectory = this.PreferredIMArchive;
			openFileDialog1.Filter = "Archive files (*.iaa)|*.iaa";
			openFileDialog1.FilterIndex = 0 ;
			openFileDialog1.RestoreDirectory = true ;
			openFileDialog1.CheckFileExists = true ;

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
				this.PreferredIMArchive = openFileDialog1.FileName;		
	}
		
	
}
}
