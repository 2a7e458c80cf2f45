/*
 * Extension methods for the LEAD ActiveX raster viewer. One loads the control's saved OCX state
 * from an embedded resource. The other creates one annotation container per viewer on first
 * request and caches it in a static dictionary keyed by viewer instance.
 */
namespace VelmeTro.Framework.ExtensionMethods.Leadtools
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Resources;
    using AxLTRASTERVIEWLib;
    using LTANNLib;

    public static class LeadtoolsActiveXViewerExtensionMethods
    {
        /// <summary>
        /// Nothing here removes entries, so each viewer stays referenced once cached, and repeated
        /// calls return the same container.
        /// </summary>
        private static readonly Dictionary<AxLEADRasterView, LEADRasterAnnotationClass> _annotationContainerMap =
            new Dictionary<AxLEADRasterView, LEADRasterAnnotationClass>();

        public static void ApplyOcxLicenseFile(this AxLEADRasterView viewer)
        {
            if (viewer == null)
            {
                throw new ArgumentNullException("viewer");
            }

            var resources = new ResourceManager("VelmeTro.Framework.Resources.leadViewer", Assembly.GetExecutingAssembly());
            // The cast requires the named resource to hold an AxHost.State.
            viewer.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("leadViewer.OcxState");
        }

        public static LEADRasterAnnotationClass GetDefaultAnnotationContainer(this AxLEADRasterView viewer)
        {
            LEADRasterAnnotationClass annotationContainer;
            // A null viewer makes TryGetValue throw ArgumentNullException.
            if (!_annotationContainerMap.TryGetValue(viewer, out annotationContainer))
            {
                annotationContainer = new LEADRasterAnnotationClass();
                annotationContainer.AnnParentRasterView = viewer.GetOcx();

                _annotationContainerMap[viewer] = annotationContainer;
            }

            return annotationContainer;
        }
    }
}
