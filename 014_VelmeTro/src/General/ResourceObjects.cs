/*
 * Loads the program's images and localized strings once and exposes them as public fields of one
 * shared instance. The private constructor and the eagerly set static readonly field make Instance
 * the only way to reach the object. The constructor fills every field through a ResourceManager
 * bound to the executing assembly's "VelmeTro.Resources.Resource" set. Separately, the static
 * LoadImageFromResource reads an embedded manifest resource relative to a given type and returns a
 * standalone copy of the image.
 */
using System;
using System.Drawing;
using System.Resources;
using System.IO;

namespace VelmeTro.General
{
  public class ResourceObjects
  {
    /// <summary>
    /// Private, so no other code can create a second copy; it runs once, when the static field
    /// below is initialized, and fixes every field value from then on.
    /// </summary>
    private ResourceObjects ()
    {
      Initialize ();
    }
    
    /// <summary>
    /// Returns the same object on every call. Callers therefore share the loaded Image objects, and
    /// disposing or changing one affects every user.
    /// </summary>
    public static ResourceObjects Instance
    {
      get { return m_Instance; }
    }
    
    /// <summary>
    /// Set by the type initializer. If Initialize throws, for example because the resource set
    /// cannot be found, the failure surfaces as a TypeInitializationException on first access, and
    /// the type stays unusable for the rest of the process.
    /// </summary>
    private static readonly ResourceObjects m_Instance = new ResourceObjects();
  
    /// <summary>
    /// ResourceManager.GetObject and GetString return null for an absent key, so a missing entry
    /// leaves its field null instead of throwing. The (Image) cast fails only if a key holds an
    /// object that is not an Image. Strings are resolved for the UI culture current at
    /// construction, so later culture changes are not picked up.
    /// </summary>
    private void Initialize ()
    {
      // get current assembly -> Resources are stored in executing assembly.
		rm = new ResourceManager("VelmeTro.Resources.Resource", System.Reflection.Assembly.GetExecutingAssembly());

      // Images
      Check_Over = (Image) rm.GetObject("Check_Over");
      Check_Enabled = (Image) rm.GetObject("Check_Enabled");
      Help = (Image) rm.GetObject("Help");
	  PlaceHolder = (Image)rm.GetObject("PlaceHolder");

	  // Each assignment is independent, so the load order here does not matter and need not match
	  // the order the fields are declared in.
	  PLAYER_BUTTON_BOTTOM = (Image)rm.GetObject("PLAYER_BUTTON_BOTTOM");
	  PLAYER_BUTTON_DOWN = (Image)rm.GetObject("PLAYER_BUTTON_DOWN");
	  PLAYER_BUTTON_UP = (Image)rm.GetObject("PLAYER_BUTTON_UP");
	  PLAYER_BUTTON_TOP = (Image)rm.GetObject("PLAYER_BUTTON_TOP");
	  PLAYER_BUTTON_PLAY = (Image)rm.GetObject("PLAYER_BUTTON_PLAY");
	  PLAYER_BUTTON_PAUSE = (Image)rm.GetObject("PLAYER_BUTTON_PAUSE");

	  ROI_BUTTON_SELECT = (Image)rm.GetObject("ROI_BUTTON_SELECT");
	  ROI_BUTTON_ERASE = (Image)rm.GetObject("ROI_BUTTON_ERASE");
	  ROI_BUTTON_GROUP = (Image)rm.GetObject("ROI_BUTTON_GROUP");
	  ROI_BUTTON_RECT = (Image)rm.GetObject("ROI_BUTTON_RECT");
	  ROI_BUTTON_ELLIPSIS = (Image)rm.GetObject("ROI_BUTTON_ELLIPSIS");
	  ROI_BUTTON_POLYGON = (Image)rm.GetObject("ROI_BUTTON_POLYGON");
	  ROI_BUTTON_POLYLINE = (Image)rm.GetObject("ROI_BUTTON_POLYLINE");
	  ROI_BUTTON_LINE = (Image)rm.GetObject("ROI_BUTTON_LINE");
	  ROI_BUTTON_ARROW = (Image)rm.GetObject("ROI_BUTTON_ARROW");
	  ROI_BUTTON_ANNTEXT = (Image)rm.GetObject("ROI_BUTTON_ANNTEXT");
	  ROI_BUTTON_ANNDATE = (Image)rm.GetObject("ROI_BUTTON_ANNDATE");
	  ROI_BUTTON_ANNDISTANCE = (Image)rm.GetObject("ROI_BUTTON_ANNDISTANCE");
	  ROI_BUTTON_ANNSHOW = (Image)rm.GetObject("ROI_BUTTON_ANNSHOW");
	  ROI_BUTTON_ANNCTR = (Image)rm.GetObject("ROI_BUTTON_ANNCTR");
	  ROI_BUTTON_SCALEBAR = (Image)rm.GetObject("ROI_BUTTON_SCALEBAR");
	  ROI_BUTTON_POINT = (Image)rm.GetObject("ROI_BUTTON_POINT");
	  // Only the quoted key decides which resource is read; these three are loaded last but
	  // declared among the other ROI fields.
	  ROI_BUTTON_SELECT_ALL = (Image) rm.GetObject ("ROI_BUTTON_SELECT_ALL");
	  ROI_BUTTON_UNGROUP = (Image) rm.GetObject ("ROI_BUTTON_UNGROUP");
	  ROI_BUTTON_CROSSHAIR = (Image) rm.GetObject ("ROI_BUTTON_CROSSHAIR");
      
      // strings: localizes
      S_BasePopupForm_Caption = rm.GetString ("BasePopupForm_Caption");
      S_ToolTip_Test = rm.GetString ("ToolTip_Test");
      S_ColumnCollection_Name = rm.GetString ("ColumnCollection_Name");
      S_ColumnCollection_Column = rm.GetString ("ColumnCollection_Column");
      S_DirectoryTreeView_NotExist = rm.GetString ("DirectoryTreeView_NotExist");
      S_OpenFileDialog_Caption = rm.GetString ("OpenFileDialog_Caption");
      S_FileDialog_Filter = rm.GetString ("FileDialog_Filter");
      S_FileDialog_SearchIn = rm.GetString ("FileDialog_SearchIn");
      S_FileDialog_FileName = rm.GetString ("FileDialog_FileName");
      S_FileDialog_FileType = rm.GetString ("FileDialog_FileType");
      S_FileDialog_Description = rm.GetString ("FileDialog_Description");
      S_Cancel = rm.GetString ("Cancel");
      S_OK = rm.GetString ("OK");
      S_Preview = rm.GetString ("Preview");
      S_FolderUp = rm.GetString ("FolderUp");
      S_Desktop = rm.GetString ("Desktop");
      S_MyComputer = rm.GetString ("MyComputer");
      S_MyNetworkPlaces = rm.GetString ("MyNetworkPlaces");
      S_MyDocuments = rm.GetString ("MyDocuments");
      S_RecycleBin = rm.GetString ("RecycleBin");
      S_SaveFileDialog_Caption = rm.GetString ("SaveFileDialog_Caption");
      S_Save = rm.GetString ("Save");
      S_Form = rm.GetString ("Form");
      S_Gallery = rm.GetString ("Gallery");
      S_ImageToolViewer_Original = rm.GetString ("ImageToolViewer_Original");
      S_ImageToolViewer_Preview = rm.GetString ("ImageToolViewer_Preview");
      S_Live = rm.GetString ("Live");
      S_MessageBox_Caption = rm.GetString ("MessageBox_Caption");
      S_Abort = rm.GetString ("Abort");
      S_Retry = rm.GetString ("Retry");
      S_Ignore = rm.GetString ("Ignore");
      S_Yes = rm.GetString ("Yes");
      S_No = rm.GetString ("No");
      S_MicroMeter = rm.GetString ("MicroMeter");
      S_Thumbnail_ImageName = rm.GetString ("Thumbnail_ImageName");
      S_Thumbnail_Format = rm.GetString ("Thumbnail_Format");
      S_WorkflowBarText = rm.GetString ("WorkflowBarText");
      S_SelectColorForm_BasicColors = rm.GetString ("SelectColorForm_BasicColors");
      S_SelectColorForm_CustomColors = rm.GetString ("SelectColorForm_CustomColors");
      S_SelectColorForm_CurrentColors = rm.GetString ("SelectColorForm_CurrentColors");
      S_SelectColorForm_Red = rm.GetString ("SelectColorForm_Red");
      S_SelectColorForm_Green = rm.GetString ("SelectColorForm_Green");
      S_SelectColorForm_Blue = rm.GetString ("SelectColorForm_Blue");
      S_SelectColorForm_Hue = rm.GetString ("SelectColorForm_Hue");
      S_SelectColorForm_Saturation = rm.GetString ("SelectColorForm_Saturation");
      S_SelectColorForm_Brightness = rm.GetString ("SelectColorForm_Brightness");
      S_SelectColorForm_AddToCustom = rm.GetString ("SelectColorForm_AddToCustom");
      S_SelectColorForm_Caption = rm.GetString ("SelectColorForm_Caption");
      
	  // Unlike the other strings, this key does not repeat the field's name. S_MODE_SELECT_CAPTION
	  // reads "ModeSelectCaption", so renaming either side must keep that mapping.
	  S_MODE_SELECT_CAPTION = rm.GetString("ModeSelectCaption");
    }
    
    /// <summary>
    /// Loads the resource image.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="resourceName">Name of the resource.</param>
    /// <returns>The resulting image.</returns>
    public static Image LoadImageFromResource (Type type, string resourceName)
    {
// This overload prefixes the resource name with the type's namespace: a resource "Foo.png"
// requested through a type in namespace A.B is looked up as "A.B.Foo.png".
using (Stream str = type.Assembly.GetManifestResourceStream(type, resourceName))
			{
        // A missing resource is reported by its name here rather than letting FromStream fail on a
        // null stream.
        if (str == null)
        {
		  throw new InvalidOperationException(string.Format("The embedded resource '{0}' could not be found.", resourceName));
        }
        // GDI+ needs the source stream for the whole life of an Image made by FromStream; Clone
        // makes a copy that stays valid after the using block disposes the stream.
        return (Image) System.Drawing.Image.FromStream(str).Clone();
      }
    }
    
#region Images
    /// <summary>
    /// Filled once by Initialize, and null wherever the key is absent. The fields are public and
    /// writable, so any caller can replace an image for every user of Instance.
    /// </summary>
    public Image Check_Over;
    public Image Check_Enabled;
    public Image Help;
    public Image PlaceHolder;
    public Image PLAYER_BUTTON_BOTTOM;
    public Image PLAYER_BUTTON_DOWN;
    public Image PLAYER_BUTTON_UP;
    public Image PLAYER_BUTTON_TOP;
    public Image PLAYER_BUTTON_PLAY;
    public Image PLAYER_BUTTON_PAUSE;
    public Image ROI_BUTTON_SELECT;
    public Image ROI_BUTTON_SELECT_ALL;
    public Image ROI_BUTTON_ERASE;
    public Image ROI_BUTTON_GROUP;
    public Image ROI_BUTTON_UNGROUP;
    public Image ROI_BUTTON_RECT;
    public Image ROI_BUTTON_ELLIPSIS;
    public Image ROI_BUTTON_POLYGON;
    public Image ROI_BUTTON_POLYLINE;
    public Image ROI_BUTTON_LINE;
    public Image ROI_BUTTON_ARROW;
    public Image ROI_BUTTON_ANNTEXT;
    public Image ROI_BUTTON_ANNDATE;
    public Image ROI_BUTTON_ANNSHOW;
    public Image ROI_BUTTON_ANNDISTANCE;
    public Image ROI_BUTTON_ANNCTR;
    public Image ROI_BUTTON_SCALEBAR;
    public Image ROI_BUTTON_POINT;
    public Image ROI_BUTTON_CROSSHAIR;
#endregion
  
#region Strings
    /// <summary>
    /// Localized texts from the same resource set, resolved for the UI culture that was current
    /// when Instance was created.
    /// </summary>
    public string S_BasePopupForm_Caption;
    public string S_ToolTip_Test;
    public string S_ColumnCollection_Name;
    public string S_ColumnCollection_Column;
    public string S_DirectoryTreeView_NotExist;
    public string S_OpenFileDialog_Caption;
    public string S_FileDialog_Filter;
    public string S_FileDialog_SearchIn;
    public string S_FileDialog_FileName;
    public string S_FileDialog_FileType;
    public string S_FileDialog_Description;
    public string S_Cancel;
    public string S_OK;
    public string S_Preview;
    public string S_FolderUp;
    public string S_Desktop;
    public string S_MyComputer;
    public string S_MyNetworkPlaces;
    public string S_MyDocuments;
    public string S_RecycleBin;
    public string S_SaveFileDialog_Caption;
    public string S_Save;
    public string S_Form;
    public string S_Gallery;
    public string S_ImageToolViewer_Original;
    public string S_ImageToolViewer_Preview;
    public string S_Live;
    public string S_MessageBox_Caption;
    public string S_Abort;
    public string S_Retry;
    public string S_Ignore;
    public string S_Yes;
    public string S_No;
    public string S_MicroMeter;
    public string S_Thumbnail_ImageName;
    public string S_Thumbnail_Format;
    public string S_WorkflowBarText;
    public string S_SelectColorForm_BasicColors;
    public string S_SelectColorForm_CustomColors;
    public string S_SelectColorForm_CurrentColors;
    public string S_SelectColorForm_Red;
    public string S_SelectColorForm_Green;
    public string S_SelectColorForm_Blue;
    public string S_SelectColorForm_Hue;
    public string S_SelectColorForm_Saturation;
    public string S_SelectColorForm_Brightness;
    public string S_SelectColorForm_AddToCustom;
    public string S_SelectColorForm_Caption;
    public string S_MODE_SELECT_CAPTION;
#endregion
    
    /// <summary>
    /// Only Initialize reads this manager; it stays referenced for the life of the singleton.
    /// </summary>
    private ResourceManager rm;
  }
}
