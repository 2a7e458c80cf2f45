using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelmeTro.Collections;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// A class describing the AppDropDownCommand behaviour.
	/// </summary>
	/// <remarks>
	/// Note, in most no support for right to left languages at all.
	/// </remarks>
	public class AppDropDownCommand : MenuCommand 
	{
		/// <summary>
		/// Backing delegates for the events below; the On methods raise them directly.
		/// </summary>
		private System.EventHandler ClickEvent;
		private System.EventHandler UpdateEvent;
		private CommandHandler PopupStartEvent;
		private CommandHandler PopupEndEvent;
		private PropChangeHandler PropertyChangedEvent;

		protected int _selectedImageIndex;
		protected System.Drawing.Image _selectedImage;
		protected int _selectedRunningImageIndex;
		protected System.Drawing.Image _selectedRunningImage;
		protected int _runningImageIndex;
		protected System.Drawing.Image _runningImage;
		protected bool _IsRunning;

		/// <summary>
		/// Synchronized accessors lock this instance while a handler is added or removed.
		/// </summary>
		public event System.EventHandler Click 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				ClickEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				ClickEvent -= value;
			}
		}
		/// <summary>
		/// Raised by PerformClick before Click, and directly through OnUpdate.
		/// </summary>
		public event System.EventHandler Update 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				UpdateEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
				remove 
			{
				UpdateEvent -= value;
			}
		}
		public event CommandHandler PopupStart 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				PopupStartEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				PopupStartEvent -= value;
			}
		}
		public event CommandHandler PopupEnd 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				PopupEndEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				PopupEndEvent -= value;
			}
		}
		public event PropChangeHandler PropertyChanged 
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				PropertyChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove 
			{
				PropertyChangedEvent -= value;
			}
		}


		/// <summary>
		/// Initializes a new instance of the MenuCommand class.  No text will be 
		/// defined for the item.
		/// </summary>
		public AppDropDownCommand() : base()
		{
	
			// The text matches the DefaultValue on Text, and -1 matches the DefaultValue on
			// RunningImageIndex.
			InternalConstruct("AppDropDownItem", null, -1, -1, null);
		}

		/// <summary>
		/// Initializes a new instance of the MenuCommand class.
		/// </summary>
		public AppDropDownCommand(string text) : base()
		{
			
			InternalConstruct(text, null, -1, -1, null);
		}

		/// <summary>
		/// Initializes a new instance of the MenuCommand class.
		/// </summary>
		public AppDropDownCommand(string text, System.EventHandler clickHandler) : base()
		{
			
			InternalConstruct(text, null, -1, -1, clickHandler);
		}

		/// <summary>
		/// Initializes a new instance of the MenuCommand class.
		/// </summary>
		public AppDropDownCommand(string text, ImageList imageList, int imageIndex) : base()
		{
			
			InternalConstruct(text, imageList, imageIndex, -1, null);
		}

		/// <summary>
		/// Initializes a new instance of the MenuCommand class.
		/// </summary>
		public AppDropDownCommand(string text, ImageList imageList
			, int imageIndex, int runningImageIndex) : base()
		{
			
			InternalConstruct(text, imageList, imageIndex, runningImageIndex, null);
		}

		/// <summary>
		/// Initializes a new instance of the MenuCommand class.
		/// </summary>
		public AppDropDownCommand(string text, ImageList imageList
			, int imageIndex, int runningImageIndex, System.EventHandler clickHandler) : base()
		{
			
			InternalConstruct(text, imageList, imageIndex, runningImageIndex, clickHandler);
		}
		
		/// <summary>
		/// Handle construction by constructors here
		/// </summary>
		protected void InternalConstruct(string text, ImageList imageList
			, int imageIndex, int runningImageIndex, System.EventHandler clickHandler)
		{
			// Access the backers directly because we don't want to fireoff changes
			// before we are done constructing the object.
			_text = text;
			_imageList = imageList;
			_imageIndex = imageIndex;
			_runningImageIndex = runningImageIndex;
			_selectedImageIndex = -1;
			_selectedRunningImageIndex = -1;
			// The description starts equal to the text and does not follow later Text changes.
			_description = text;
			// Starts not running, matching the DefaultValue(false) on IsRunning.
			_IsRunning = false;
			if (clickHandler != null) 
			{
				// Goes straight to the backing field, with the same effect as subscribing to
				// Click.
				ClickEvent += clickHandler;
			}
			_enabled = true;
			_tag = null;
			_visible = true;
			_image = null;
		}
		/// <summary>
		/// The Property Changed event handler.  Derived classes may override.
		/// </summary>
		public override void OnPropertyChanged(Property prop) 
		{
			// Handlers receive the Property value naming what changed, not its new value.
			if (PropertyChangedEvent != null) 
			{
				PropertyChangedEvent(this, prop);
			}
		}
		/// <summary>
		/// Performs an update followed by a click.  Derived classes may override.
		/// </summary>
		public override void PerformClick() 
		{
			// Update handlers always run before Click handlers.
			OnUpdate(EventArgs.Empty);
			OnClick(EventArgs.Empty);
		}
		/// <summary>
		/// The Click event handler.  Derived classes may override.
		/// </summary>
		public override void OnClick(System.EventArgs e) 
		{
			// With no handlers attached, a click does nothing.
			if (ClickEvent != null) 
			{
				ClickEvent(this, e);
			}
		}
		/// <summary>
		/// The Update event handler.  Derived classes may override.
		/// </summary>
		public override void OnUpdate(System.EventArgs e) 
		{
			if (UpdateEvent != null) 
			{
				UpdateEvent(this, e);
			}
		}
		/// <summary>
		/// The PopupStart event handler.  Derived classes may override.
		/// </summary>
		public override void OnPopupStart() 
		{
			// PopupStart and PopupEnd pass only the command, with no EventArgs.
			if (PopupStartEvent != null) 
			{
				PopupStartEvent(this);
			}
		}
		/// <summary>
		/// The PopupEnd event handler.  Derived classes may override.
		/// </summary>
		public override void OnPopupEnd() 
		{
			if (PopupEndEvent != null) 
			{
				PopupEndEvent(this);
			}
		}

		/// <summary>
		/// A collection to hold the item's children, or null if the item has none.
		/// </summary>
		[Browsable(false)]
		public MenuCommandCollection MenuCommands 
		{
			get
			{
				// This command never has children, consistent with IsParent returning false.
				return null;
			}
		}
		
		/// <summary>
		/// The CTRL shortcut that can be used for item
		/// </summary>
		[Browsable(false)]
		[DefaultValue(typeof(Shortcut), "None")]
		public Shortcut Shortcut 
		{
			get
			{
				// Shortcut and Checked are fixed; with no setter they cannot be changed from the
				// designer or code.
				return Shortcut.None;
			}
		}	
			
		/// <summary>
		/// Whether or not this menu is currently checked.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public bool Checked 
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Whether or not this menu has children.
		/// </summary>
		[Browsable(false)]
		public bool IsParent 
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Whether or not this command is currently running.
		/// </summary>
		[Localizable(true)]
		[DefaultValue(false)]
		public bool IsRunning 
		{
			get 
			{
				return _IsRunning;
			}
			set 
			{
				// Setters raise PropertyChanged only for a different value; assigning the current
				// value is silent.
				if (_IsRunning != value) 
				{
					_IsRunning = value;
					// Raised after the field is updated, so handlers reading IsRunning see the new
					// value.
					OnPropertyChanged(Property.IsRunning);
				}
			}
		}				
		
		/// <summary>
		/// The Text to be displayed to the user..
		/// </summary>
		[DefaultValue("AppDropDownItem")]
		[Localizable(true)]
		public string Text 
		{
			get 
			{
				return _text;
			}
			set 
			{
				// Strings compare by content, so equal text in a new string raises nothing.
				if (_text != value) 
				{
					_text = value;
					OnPropertyChanged(Property.Text);
				}
			}
		}
		
		/// <summary>
		/// Index of selected image that will be used.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedImageIndex 
		{
			get 
			{
				return _selectedImageIndex;
			}
			set 
			{
				if (_selectedImageIndex != value) 
				{
					_selectedImageIndex = value;
					OnPropertyChanged(Property.SelectedImageIndex);
				}
			}
		}
		
		/// <summary>
		/// A selected/pressed/highlighted image that will also be used instead of the imagelist.
		/// </summary>
		[DefaultValue((string)null)]
		public System.Drawing.Image SelectedImage
		{
			get 
			{
				return _selectedImage;
			}
			set 
			{
				// Images compare by reference, so a different Image object raises the event even
				// if it looks identical.
				if (_selectedImage != value) 
				{
					_selectedImage = value;
					OnPropertyChanged(Property.SelectedImage);
				}
			}
		}

		/// <summary>
		/// If <code>IsRunning</code> returns true then append the api function calls with
		///  this number as parameter to get the running image.
		/// </summary>
		[DefaultValue(-1)]
		public int RunningImageIndex 
		{
			get 
			{
				return _runningImageIndex;
			}
			set 
			{
				if (_runningImageIndex != value) 
				{
					_runningImageIndex = value;
					OnPropertyChanged(Property.RunningImageIndex);
				}
			}
		}
		
		/// <summary>
		/// Specifies the image that will be used instead of the imagelist.  Useful 
		/// for executables.
		/// </summary>
		[DefaultValue((string)null)]
		public System.Drawing.Image RunningImage
		{
			get 
			{
				return _runningImage;
			}
			set 
			{
				if (_runningImage != value) 
				{
					_runningImage = value;
					OnPropertyChanged(Property.RunningImage);
				}
			}
		}
		
		/// <summary>
		/// An index of the image in the ImageList that will be used.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedRunningImageIndex 
		{
			get 
			{
				return _selectedRunningImageIndex;
			}
			set 
			{
				if (_selectedRunningImageIndex != value) 
				{
					_selectedRunningImageIndex = value;
					OnPropertyChanged(Property.SelectedRunningImageIndex);
				}
			}
		}

		/// <summary>
		/// Set this property if you want to use a dynamic running image
		/// not specified in the Imagelist.
		/// </summary>
		[DefaultValue((string)null)]
		public System.Drawing.Image SelectedRunningImage
		{
			get 
			{
				return _selectedRunningImage;
			}
			set 
			{
				if (_selectedRunningImage != value) 
				{
					_selectedRunningImage = value;
					OnPropertyChanged(Property.SelectedRunningImage);
				}
			}
		}
	}
}
