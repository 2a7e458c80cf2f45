using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Base class for all stand implementations.
    /// </summary>
    public abstract class Stand : IMcmComponent
    {
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// Identifier string for the stand component.
        /// </summary>
        public const string Identifier = "stand";

        /// <summary>
        /// Destroys the microscope root component.
        /// </summary>
        /// <remarks>
        /// Notifies all components about the destruction.
        /// </remarks>
        public virtual void Destroy()
        {
        }

        /// <summary>
        /// Retrieves the total magnification of the current optic path including the
        /// telescope. (Optovar * Zoom * Objective + TelescopeObjective)
        /// </summary>
        public abstract double TotalMagCamera
        {
            get;
        }

        /// <summary>
        /// Determines whether all involved microscopes types have coaxial reflected illumination
        /// </summary>
        public virtual bool CoAxialOptics
        {
            get {
                return true;
            }
        }

        /// <summary>
        /// Determines the width of the current field of view.
        /// </summary>
        /// <value>Width of the field view in microns.</value>
        public abstract double CurrentFieldWidth { get; }
        
        /// <summary>
        /// Determines the height of the current field of view.
        /// </summary>
        /// <value>Height of the field view in microns.</value>
        public abstract double CurrentFieldHeight { get; }


        /// <summary>
        /// Add and remove are synchronized on the instance. Raising reads the delegate once per
        /// check, so a handler removed on another thread can be seen as null between the check and
        /// the call.
        /// </summary>
        private System.EventHandler currentFieldDimensionsChanged;
        public event System.EventHandler CurrentFieldDimensionsChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.currentFieldDimensionsChanged += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.currentFieldDimensionsChanged -= value; }
        }
        /// <summary>
        /// The sender argument is ignored; this is always passed as the sender.
        /// </summary>
        protected void OnCurrentFieldDimensionsChanged(object sender, EventArgs e) {
            if (this.currentFieldDimensionsChanged != null) {
                this.currentFieldDimensionsChanged(this, e);
            }
        }
    }
}
