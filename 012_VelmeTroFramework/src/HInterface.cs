using System;
using System.Drawing;
using System.Collections;
using VelmeTro.GUI;
using VelmeTro.Collections;

namespace VelmeTro.Framework
{
	/// <summary>
	/// The numeric values are fixed explicitly, so reordering the members does not change them.
	/// </summary>
	public enum CalibrationModeOption
	{
		/// <summary>
		/// Stored uses the calibration read from the image's info file.
		/// </summary>
		Stored = 0,
		Manual = 1,
		/// <summary>
		/// Calibration is turned off.
		/// </summary>
		None = 2
	}

	/// <summary>
	/// Contract for the module that keeps the annotation view's calibration in step with the
	/// current image.
	/// </summary>
	public interface IAnnotationModule
	{
		/// <summary>
		/// Method to update the calibration mode on the annotation view.
		/// </summary>
		/// <param name="calibrationMode">Manual, or image file calibration.</param>
		void UpdateCalibrationMode( CalibrationModeOption calibrationMode );

		/// <summary>
		/// Updates the caption of the calibration ruler, e.g. "1 pixel = 150 mm"
		/// </summary>
		void UpdateCalibrationRulerLabelText();

		/// <summary>
		/// Update the image calibration based on the current LasImage.
		/// </summary>
		/// <param name="applyManualCalibration">if false, the calibration is updated from the modified ruler, if true, no axis refresh is performed.</param>
		void UpdateImageCalibration( bool applyManualCalibration );

		/// <summary>
		/// The image whose calibration the module shows and updates.
		/// </summary>
		string CurrentImageFilename { get; set; }
		/// <summary>
		/// Calibration updates are meant for the annotation view while it is active.
		/// </summary>
		bool IsAnnotationViewActive { get; }
	}

	/// <summary>
	/// Contract for the view holding the manual calibration ruler and unit controls.
	/// </summary>
	public interface IAnnotationView
	{
		/// <summary>
		/// Sets the mode shown by the view.
		/// </summary>
		void SetCalibrationMode( CalibrationModeOption mode );

		/// <summary>
		/// Raised when the user starts a manual calibration.
		/// </summary>
		event EventHandler OnInitiateManualCalibration;

		/// <summary>
		/// Raised when the user abandons a manual calibration.
		/// </summary>
		event EventHandler OnCancelManualCalibration;

		/// <summary>
		/// Raised when the user confirms a manual calibration.
		/// </summary>
		event EventHandler OnApplyManualCalibration;

		/// <summary>
		/// Raised when the user switches between the stored and manual modes.
		/// </summary>
		event EventHandler<CustomEventArgs> OnCalibrationModeChanged;

		/// <summary>
		/// Carries the new ruler length, in the units the view currently selects.
		/// </summary>
		event EventHandler<CustomDoubleEventArgs> OnCalibrationRulerLengthChanged;
		
		/// <summary>
		/// Carries the new unit chosen for the ruler.
		/// </summary>
		event EventHandler<CustomUnitOptionEventArgs> OnCalibrationUnitsChanged;

		/// <summary>
		/// Carries the new number of pixels the ruler spans.
		/// </summary>
		event EventHandler<CustomIntegerEventArgs> OnCalibrationRulerPixelCountChanged;

		/// <summary>
		/// Gets or sets the ruler length.
		/// </summary>
		/// <value>The ruler length length.</value>
		double CalibrationRulerLength { get; set; }

		/// <summary>
		/// Gets the calibration name of the unit ('meters', 'millimeters', 'microns', 'nanomanometers').
		/// </summary>
		/// <value>The name of the calibration unit.</value>
		string CalibrationUnitsName { get; }

		/// <summary>
		/// Stored or Manual.
		/// </summary>
		CalibrationModeOption CalibrationMode { get; set; }

		/// <summary>
		/// Together with CalibrationRulerLength, this gives the length of one pixel.
		/// </summary>
		int CalibrationRulerPixelCount { get; set; }

		/// <summary>
		/// Enables or disables the whole calibration panel at once.
		/// </summary>
		void SetCalibrationPanelEnabled( bool enabled );
	}

	/// <summary>
	/// Represents a file/folder/machine item to be refreshed in the file management structure.
	/// </summary>
	public interface IArchiveItem
	{
		/// <summary>
		/// The group that contains this item.
		/// </summary>
		LasGroup Parent { get; }
		/// <summary>
		/// Metadata attached to the item.
		/// </summary>
		LasMetadata Metadata { get; }
		/// <summary>
		/// The object that refreshes this item in the archive structure.
		/// </summary>
		IArchiveItemUpdater ItemUpdater { get; }
	}

	public interface IArchiveItemUpdater
	{
		/// <summary>
		/// Refreshes one group.
		/// </summary>
		void UpdateGroup( LasGroup group );
		/// <summary>
		/// Refreshes one image.
		/// </summary>
		void UpdateImage( ILasImage image );
		/// <summary>
		/// Refreshes the metadata entry named by key on the given item.
		/// </summary>
		void UpdateMetadata( IArchiveItem item, string key );
	}

	/// <summary>
	/// Defines a class that is responsible for reading/writing calibration for the passed image file.
	/// For example, a try to perform read/write from/to an XML image information file...
	/// </summary>
	public interface ICalibrationIO
	{
		/// <summary>
		/// Stores a calibration object according to defined methodology for the given image file.
		/// </summary>
		/// <param name="imageFileName">Name of the image file.</param>
		/// <param name="calibration">Calibration to be stored.</param>
		void SaveCalibration( string imageFileName, Calibration calibration );
	}

	/// <summary>
	/// Something the gallery can show with a thumbnail, name and tooltip.
	/// </summary>
	public interface IGalleryItem
	{
		/// <summary>
		/// Returns a thumbnail image of the requested size.
		/// </summary>
		Image GetThumbnail( Size size );

		/// <summary>
		/// The name shown for the item.
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// The text shown when the cursor is over the item.
		/// </summary>
		string Tooltip { get; set; }
	}

	/// <summary>
	/// Provides a control for displaying thumbnail images.
	/// </summary>
	public interface IImageGallery : IVisibility
	{
		/// <summary>
		/// Gets or sets the active thumbnail. The active thumbnail is the one defining
		/// the properties of the open image.
		/// </summary>
		IImageThumbnail ActiveThumbnail { get; set; }

		/// <summary>
		/// Sets the filename in the label control on the IImageGallery 
		/// (usually displayed below the left view).
		/// </summary>
		string ActiveThumbnailImageName { set; }

		/// <summary>
		/// Returns an ArrayList of all selected thumbnails in the gallery control.
		/// </summary>
		ArrayList SelectedThumbnails { get; }

		/// <summary>
		/// Returns an ArrayList of all thumbnails in the gallery control. The array
		/// will be empty if there are no thumbnails in the gallery.
		/// </summary>
		ArrayList AllThumbnails { get; }

		/// <summary>
		/// Sets all thumbnails to Selected. Beware of memory usage!
		/// </summary>
		bool AllThumbnailsSelected { set; }

		/// <summary>
		/// Gets or sets the selection mode for the gallery control.
		/// </summary>
		EnumGallerySelectionMode SelectionMode { get; set; }

		/// <summary>
		/// Gets or sets whether to show the file extensions of the image filenames, 
		/// that are displayed below the thumbnail images.
		/// </summary>
		bool ShowFileExtensions { get; set; }

		/// <summary>
		/// Gets or sets whether to show the image filename when the cursor is moved 
		/// over a thumbnail.
		/// </summary>
		bool ShowTooltips { get; set; }

		/// <summary>
		/// Enable or disable the context menu for the gallery control.
		/// </summary>
		bool ContextMenuEnabled { get; set; }

		/// <summary>
		/// Enable or disable the SelectAll menu entry in the context menu.
		/// </summary>
		bool SelectAllMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the DeselectAll menu entry in the context menu.
		/// </summary>
		bool DeselectAllMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the Delete menu entry in the context menu.
		/// </summary>
		bool DeleteMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the Clear menu entry in the context menu.
		/// </summary>
		bool ClearMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the Open menu entry in the context menu.
		/// </summary>
		bool OpenMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the CopyTo menu entry in the context menu.
		/// </summary>
		bool CopyToMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the Import menu entry in the context menu.
		/// </summary>
		bool ImportMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the SendToIM menu entry in the context menu.
		/// </summary>
		bool SendToIMMenuItemEnabled { get; set; }

		/// <summary>
		/// Enable or disable the Rename menu entry in the context menu.
		/// </summary>
		bool RenameMenuItemEnabled { get; set; }

		/// <summary>
		/// Fired when the user selects a different thumbnail from the gallery control.
		/// </summary>
		event EventHandler ActiveThumbnailChanged;

		/// <summary>
		/// Fired when the user wants to select a different thumbnail from the gallery control.
		/// </summary>
		event EventHandler ActiveThumbnailChanging;

		/// <summary>
		/// Fired when something is selected.
		/// </summary>
		event EventHandler SelectedThumbnailsChanged;

		/// <summary>
		/// Fired when the gallery contents have changed.
		/// </summary>
		event EventHandler ContentsChanged;

		/// <summary>
		/// Raised when an image in the gallery is renamed.
		/// </summary>
		event EventHandler<ImageRenamedEventArgs> ImageRenamed;

		/// <summary>
		/// Fired when the image inside the thumbnail is changed e.g. through drawing.
		/// </summary>
		event EventHandler ThumbnailImageChanged;

		/// <summary>
		/// Returns an IEnumerator object to iterate through all thumbnails.
		/// </summary>
		/// <returns>IEnumerator object of all thumbnails.</returns>
		IEnumerator GetEnumerator();

		/// <summary>
		/// Adds a thumbnail at the end of the gallery given the filename of an image (absolute path).
		/// </summary>
		/// <param name="filename">Absolute path to an image.</param>
		void Add( string filename );

		/// <summary>
		/// Adds all files in the list that have valid image file extensions 
		/// <seealso cref="LasAPI.SupportedImageExtensions"/> by possibly calling <see cref="Add(string)"/> on each.
		/// </summary>
		/// <param name="filenames">List of absolute path names.</param>
		void AddFilesFromList( System.Collections.Generic.List<string> filenames );

		/// <summary>
		/// Adds all images found recursively at the specified root folder.
		/// </summary>
		/// <param name="root">Absolute path to the image folder.</param>
		/// <param name="recursive">If true, recursively scans the files in all subfolders.</param>
		void AddImagesFromFolder( string root, bool recursive );

		/// <summary>
		/// Removes the given thumbnail from the gallery.
		/// </summary>
		/// <param name="thumbnail">Thumbnail to be removed.</param>
		void Remove( IImageThumbnail thumbnail );

		/// <summary>
		/// Removes all thumbnails in the ArrayList from the gallery.
		/// </summary>
		/// <param name="thumbnails">ArrayList of IImageThumbnail objects.</param>
		void Remove( ArrayList thumbnails );

		/// <summary>
		/// Removes all thumbnail images which filenames are contained in the passed string list.
		/// </summary>
		/// <param name="files">List of absolute path image file names.</param>
		void RemoveFilesInList( System.Collections.Generic.IList<string> files );

		/// <summary>
		/// Removes the selected thumbnails from the gallery.
		/// </summary>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveSelectedThumbnails();

		/// <summary>
		/// Removes all images from the gallery, selected images only if a selection exists.
		/// </summary>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveAllThumbnails();

		/// <summary>
		/// Removes the given thumbnail from the gallery.
		/// </summary>
		/// <param name="thumbnail">Thumbnail to be removed.</param>
		void Remove( IImageThumbnail thumbnail, bool askForUserConfirmation );

		/// <summary>
		/// Removes all thumbnails in the ArrayList from the gallery with or without confirmation.
		/// </summary>
		/// <param name="thumbnails">ArrayList of IImageThumbnail objects.</param>
		/// <param name="askForUserConfirmation">Asks for delete confirmation if no deletion
		/// is possible</param>
		void Remove( ArrayList thumbnails, bool askForUserConfirmation );

		/// <summary>
		/// Removes the selected thumbnails from the gallery.
		/// </summary>
		/// <param name="askForUserConfirmation">Asks for delete confirmation if no deletion
		/// is possible</param>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveSelectedThumbnails( bool askForUserConfirmation );

		/// <summary>
		/// Removes all images from the gallery, selected images only if selection exists.
		/// </summary>
		/// <param name="askForUserConfirmation">Asks for delete confirmation if no deletion</param>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveAllThumbnails( bool askForUserConfirmation );

		/// <summary>
		/// Removes the given thumbnail from the gallery and deletes the image if desired.
		/// </summary>
		/// <param name="thumbnail">Thumbnail to be removed.</param>
		void Remove( IImageThumbnail thumbnail, bool askForUserConfirmation, bool alsoDeleteImageFile );

		/// <summary>
		/// Removes all thumbnails in the ArrayList from the gallery and deletes the images 
		/// if desired.
		/// </summary>
		/// <param name="thumbnails">ArrayList of IImageThumbnail objects.</param>
		void Remove( ArrayList thumbnails, bool askForUserConfirmation, bool alsoDeleteImageFile );

		/// <summary>
		/// Removes the selected thumbnails from the gallery.
		/// and deletes the images if desired.
		/// </summary>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveSelectedThumbnails( bool askForUserConfirmation, bool alsoDeleteImageFile );

		/// <summary>
		/// Removes all images from the gallery, selected images only if a selection exists
		/// and deletes the image if desired.
		/// </summary>
		/// <returns>ArrayList of IImageThumbnail objects.</returns>
		ArrayList RemoveAllThumbnails( bool askForUserConfirmation, bool alsoDeleteImageFile );

		/// <summary>
		/// Saves the selected state of every thumbnail.
		/// </summary>
		void SaveSelectedStatesOfAllThumbnails();

		/// <summary>
		/// Restores the selected state of every thumbnail.
		/// </summary>
		void RestoreSelectedStatesOfAllThumbnails();

		/// <summary>
		/// Returns an ArrayList of all selected thumbnails in the gallery control and
		/// may save the selection in the internal SelectedThumbnails ArrayList for later
		/// revert operation.
		/// </summary>
		/// <param name="saveSelection">Saves the selected thumbnail collection
		/// in the internal SelectedThumbnails ArrayList for later revert operation.</param>
		ArrayList SelectedThumbnails2( bool saveSelection );

		/// <summary>
		/// Adds the given thumbnails to the gallery.
		/// </summary>
		void AddRange( ThumbnailCollection thumbs );

		/// <summary>
		/// Sets the active image. The method either returns true or shows an error message 
		/// box. If the user removed that file in the file explorer and refreshed the gallery 
		/// with the F5 key we can catch up the problem here. If we find a non existent active image file
		/// the first entry of the thumbnail gallery will be used and a message box will show up.
		/// </summary>
		/// <param name="fileName">Image file to become active. The image does not need to be loaded
		/// yet but it has to present in the thumbnail collection.</param>
		/// <returns>True if the image to be activated could be found.</returns>
		bool RefreshThumbnail( string fileName );

		/// <summary>
		/// Enable or disable all entries in the context menu.
		/// </summary>
		/// <param name="enable"></param>
		void EnableAllContextMenuItems( bool enable );

		/// <summary>
		/// Enable or disable the Rename menu entry in the context menu.
		/// </summary>
		/// <param name="bState"></param>
		void EnableMenuItemRename( bool bState );

		/// <summary>
		/// Enable or disable the Clear menu entry in the context menu.
		/// </summary>
		/// <param name="bState"></param>
		void EnableMenuItemClear( bool bState );

		/// <summary>
		/// Displays some text in the gallery caption.
		/// </summary>
		/// <param name="sCaptionText">Caption text to display.</param>
		void SetGalleryCaptionText( string sCaptionText );

		/// <summary>
		/// Displays a menu item to send an image to IM.
		/// </summary>
		/// <param name="bState"></param>
		void ShowMenuItemSendToIM( bool bState );

		/// <summary>
		/// Fired when the user selects an image from the gallery control.
		/// </summary>
		event EventHandler<ThumbnailSelectionEventArgs> OnThumbnailSelected;
	}

	/// <summary>
	/// Represents a single thumbnail image.
	/// </summary>
	public interface IImageThumbnail
	{
		/// <summary>
		/// Gets the index of the gallery item.
		/// This property is ReadOnly.
		/// </summary>
		int Index { get; }

		/// <summary>
		/// Gets or sets the file name of the image in the gallery.
		/// </summary>
		string ImageFilename { get; set; }

		/// <summary>
		/// Gets or sets if the thumbnail image is selected or not.
		/// </summary>
		bool Selected { get; set; }

		/// <summary>
		/// The date and time the file which is represented as thumbnail was change last time.
		/// </summary>
		DateTime LastWriteTime { get; }
	}

	/// <summary>
	/// An image that is both an archive item and a gallery item.
	/// </summary>
	public interface ILasImage : IArchiveItem, IGalleryItem
	{
		/// <summary>
		/// Image dimensions in pixels.
		/// </summary>
		Size Size { get; }
		/// <summary>
		/// Bits per pixel.
		/// </summary>
		int BitDepth { get; }

		/// <summary>
		/// The pixel-to-length calibration used for measurements on this image.
		/// </summary>
		Calibration Calibration { get; set; }

		/// <summary>
		/// Determines, whether the image has image data, or an empty image.
		/// </summary>
		bool HasImageData { get; }

		/// <summary>
		/// Refreshes the thumbnail for the image.
		/// </summary>
		void RefreshThumbnail();
	}

	/// <summary>
	/// Contract for an annotation manager that holds its own calibration.
	/// </summary>
	public interface ILeadAnnotationManager
	{
		/// <summary>
		/// The calibration the annotation manager uses for measurements.
		/// </summary>
		Calibration Calibration { get; set; }
	}

	/// <summary>
	/// Defines an interface for software components that are hidden (invisible) or visible.
	/// </summary>
	public interface IVisibility
	{
		/// <summary>
		/// Gets or sets the visibility flag.
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Shows the component ("Opens" i.e. makes visible).
		/// </summary>
		void Show();

		/// <summary>
		/// Hides the component ("Closes" i.e. makes it invisible).
		/// </summary>
		void Hide();

		/// <summary>
		/// Fired when the visibility property changes.
		/// </summary>
		event EventHandler VisibleChanged;
	}
}
