using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using VelmeTro.Legacy.GUI;
namespace VelmeTro.Framework {

  #region LaunchMacro

  [Guid("B9AD6E8A-1836-11D5-8293-00AA0058B029")]
  [ClassInterface(ClassInterfaceType.None)]
  public class LaunchMacro {}

  [GuidAttribute("CBC365CD-182D-11D5-8293-00AA0058B029")]
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public class MacroPlugin {}

  #endregion LaunchMacro

  #region ImageAccess
  /// <summary>
  /// Alternative to the ImageAccess library
  /// This implementation hooks to project Interop.ImageAccess in FrameworkComponents.
  /// This removes the dependency on the COM component
  /// </summary>
  [ComVisible(false)]
  public partial class ImageAccess {
    /// <summary>
    /// Default instance of ImageAccess.ApplicationClass.
    /// </summary>
    public class ApplicationClass {
      private Interop.ImageAccess.ApplicationClass m_defaultInstance;
      private Interop.ImageAccess.ArchiveView m_archiveView;
      /// <summary>
      /// Wraps the COM archive in a new object on every read, so comparing two reads by reference
      /// never shows them as equal.
      /// </summary>
      public Archive ActiveArchive {
        get {
          var archive = m_defaultInstance.ActiveArchive as Interop.ImageAccess.Archive;
          return archive == null ? null : new Archive() { m_defaultArchive = archive };
        }
      }

      public ApplicationClass() {
        m_defaultInstance = new Interop.ImageAccess.ApplicationClass();
      }

      /// <summary>
      /// Activates this instance.
      /// </summary>
      public void Activate() {
        m_defaultInstance.Activate();
      }

      /// <summary>
      /// Sets the controlling window ex.
      /// </summary>
      /// <param name="parentWindow">The parent window.</param>
      /// <param name="message">The message.</param>
      public void SetControllingWindowEx(int parentWindow, string message) {
        m_defaultInstance.SetControllingWindowEx(parentWindow, message);
      }

      /// <summary>
      /// Gets the name of the last archive.
      /// </summary>
      /// <param name="archiveName">Name of the archive.</param>
      public void GetLastArchiveName(ref string archiveName) {
        // The .NET interfcae expects 3 params, while the COM declaration expects: int, int, string. So therefore we need do create a temp local variable
        var parameter1 = (int)imageAccessRegistry;
        var parameter2 = 0;

        m_defaultInstance.GetLastArchiveName(parameter1, parameter2, ref archiveName);
      }

      /// <summary>
      /// Opens the archive.
      /// </summary>
      /// <param name="archiveName">Name of the archive.</param>
      /// <returns></returns>
      public Archive OpenArchive(string archiveName) {
        var archive = m_defaultInstance.OpenArchive(archiveName) as Interop.ImageAccess.Archive;
        // Returns null when the COM call does not return an Archive.
        return archive != null ? new Archive() { m_defaultArchive = archive } : null;
      }

      public int Visible {
        set {
          m_defaultInstance.Visible = value;
        }

        get {
          return m_defaultInstance.Visible;
        }
      }

      public int WindowState {
        set {
          m_defaultInstance.WindowState = value;
        }

        get {
          return m_defaultInstance.WindowState;
        }
      }

    }
  }
  #endregion ImageAccess
}
