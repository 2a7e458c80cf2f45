/*
 * Holds two independent flags, Supported and Dirty, which start false unless set through a
 * constructor. The shorter constructors pass false for whatever they omit to the two-argument
 * constructor.
 */
namespace VelmeTro.Framework.CameraHelpers
{
    internal class CacheState
    {
        private bool dirty = false;
        private bool supported = false;

        public CacheState() : this(false, false) { }

        public CacheState(bool supported) : this(supported, false) { }

        public CacheState(bool supported, bool dirty)
        {
            this.Dirty = dirty;
            this.Supported = supported;
        }
        
        public bool Supported
        {
            get { return supported; }
            set { supported = value; }
        }

        /// <summary>
        /// Gets or sets the value of the dirty flag
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            set { dirty = value; }
        }
    }
}
