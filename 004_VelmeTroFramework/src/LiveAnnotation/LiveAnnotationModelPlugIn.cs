/*
 * Model plug-in that builds the live annotation settings model when constructed and traces
 * creation, initialisation and destruction through the annotation module's log. Initialise and
 * Destroy run the base behaviour first and log afterwards, using the runtime type name stored in
 * csName, so subclasses log under their own name.
 */
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.DisplayEngine;

namespace VelmeTro.Framework.LiveAnnotation
{
    public class LiveAnnotationModelPlugIn : BaseModel
    {
        public LiveAnnotationModelPlugIn()
        {
            this.csName = this.GetType().Name;
            Log.TraceInfo(this.csName + " created.");

            // The model takes the most annotations allowed on the live image; the still image allows 5 lines.
            this.AnnotationSettings = new LiveAnnotationModel(5);
        }

        #region IBaseModel implementation

        public override void Initialise()
        {
            base.Initialise();
            Log.TraceInfo(this.csName + " initialised.");
        }

        public override void Destroy()
        {
            base.Destroy();
            Log.TraceInfo(this.csName + " destroyed.");
        }
        #endregion // IBaseModel implementation

        /// <summary>The live annotation current entity.</summary>
        public ILiveAnnotationModel AnnotationSettings { get; private set; }

        #region Properties

        /// <summary>
        /// Shared module log through which every message from this class goes.
        /// </summary>
        private static TraceContext Log
        {
            get { return AnnotationModuleDiagnostics.Log; }
        }

        #endregion // Properties
    }
}
