using VelmeTro.Framework;

namespace VelmeTro.Framework
{
    /// <summary>
    /// This Class is an implementation of a Preview library.
    /// It implements the singelton pattern.
    /// It uses a MVP approach for all subcomponents.
    /// The public interface is only IPreview whereas the private implementation is updated with the newest view and with the model.
    /// </summary>    
    public sealed class PreviewLibrary
    {
        /// <summary>
        /// Created lazily on the first GetPreviewInstance call and kept for the life of the
        /// process; there is no reset.
        /// </summary>
        private static IPreview previewInstance = null;
        private static IPreviewView view = null;

        /// <summary>
        /// We must provide a private constructor, so that the compiler doesn't provide a public default one
        /// </summary>
        private PreviewLibrary()
        {
        }

        /// <summary>
        /// This method checks if we have already an instance of this dialogue and returns this.
        /// Otherwise it creates a new instance of PreviewDialogue and a PreviewPresenter for this instance.</summary>
        public static IPreview GetPreviewInstance()
        {
            // This check is not locked, so the first call should come from the UI thread, which
            // also has to own the form.
            if (previewInstance == null)
            {
                view = new PreviewDialog();
                // The presenter receives the concrete dialog because its constructor needs
                // IPreviewDialog, which the view field type does not provide.
                previewInstance = new PreviewPresenter(view as PreviewDialog);
            }

            return previewInstance;
        }
    }
}
