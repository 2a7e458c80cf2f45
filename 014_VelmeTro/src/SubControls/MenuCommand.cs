using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Collections;

namespace VelmeTro.SubControls
{
	public delegate void PropChangeHandler(MenuCommand item, MenuCommand.Property prop);

	/// <summary>
	/// One entry of a RALVONOContextMenu: text, image, check mark, shortcut and sub-commands.
	/// A command whose text is "-" is shown as a separator.
	/// </summary>
	[ToolboxItem(false)]
	public class MenuCommand : Component
	{
		public enum Property
		{
			Text,
			Enabled,
			ImageIndex,
			ImageList,
			Image,
			Shortcut,
			Checked,
			Visible,
			Description,
			IsRunning,
			SelectedImageIndex,
			SelectedImage,
			RunningImageIndex,
			RunningImage,
			SelectedRunningImageIndex,
			SelectedRunningImage
		}

		protected string _text;
		protected string _description;
		protected bool _enabled;
		protected bool _checked;
		protected bool _visible;
		protected object _tag;
		protected ImageList _imageList;
		protected int _imageIndex;
		protected Image _image;
		protected Shortcut _shortcut;
		protected MenuCommandCollection _menuItems;

		public event EventHandler Click;
		public event EventHandler Update;
		public event CommandHandler PopupStart;
		public event CommandHandler PopupEnd;
		public event PropChangeHandler PropertyChanged;

		public MenuCommand() : this("")
		{
		}

		public MenuCommand(string text)
		{
			_text = text;
			_description = text;
			_enabled = true;
			_visible = true;
			_imageIndex = -1;
			_shortcut = Shortcut.None;
			_menuItems = new MenuCommandCollection();
		}

		[DefaultValue("")]
		[Localizable(true)]
		public string Text
		{
			get { return _text; }
			set { if (_text != value) { _text = value; OnPropertyChanged(Property.Text); } }
		}

		[DefaultValue("")]
		[Localizable(true)]
		public string Description
		{
			get { return _description; }
			set { if (_description != value) { _description = value; OnPropertyChanged(Property.Description); } }
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return _enabled; }
			set { if (_enabled != value) { _enabled = value; OnPropertyChanged(Property.Enabled); } }
		}

		[DefaultValue(false)]
		public bool Checked
		{
			get { return _checked; }
			set { if (_checked != value) { _checked = value; OnPropertyChanged(Property.Checked); } }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return _visible; }
			set { if (_visible != value) { _visible = value; OnPropertyChanged(Property.Visible); } }
		}

		[Browsable(false)]
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return _imageList; }
			set { if (_imageList != value) { _imageList = value; OnPropertyChanged(Property.ImageList); } }
		}

		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return _imageIndex; }
			set { if (_imageIndex != value) { _imageIndex = value; OnPropertyChanged(Property.ImageIndex); } }
		}

		[DefaultValue(null)]
		public Image Image
		{
			get { return _image; }
			set { if (_image != value) { _image = value; OnPropertyChanged(Property.Image); } }
		}

		[DefaultValue(typeof(Shortcut), "None")]
		public Shortcut Shortcut
		{
			get { return _shortcut; }
			set { if (_shortcut != value) { _shortcut = value; OnPropertyChanged(Property.Shortcut); } }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuCommandCollection MenuCommands
		{
			get { return _menuItems; }
		}

		[Browsable(false)]
		public bool IsParent
		{
			get { return _menuItems.Count > 0; }
		}

		public virtual void OnPropertyChanged(Property prop)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, prop);
		}

		/// <summary>Runs the update handlers, then the click handlers.</summary>
		public virtual void PerformClick()
		{
			OnUpdate(EventArgs.Empty);
			OnClick(EventArgs.Empty);
		}

		public virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		public virtual void OnUpdate(EventArgs e)
		{
			if (Update != null)
				Update(this, e);
		}

		public virtual void OnPopupStart()
		{
			if (PopupStart != null)
				PopupStart(this);
		}

		public virtual void OnPopupEnd()
		{
			if (PopupEnd != null)
				PopupEnd(this);
		}
	}
}
