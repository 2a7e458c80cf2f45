using System;
using System.Diagnostics;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

using Path = System.IO.Path;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for MicItemBaseClass.
    /// </summary>
    public class MicItemBaseClass
    {
        protected TraceSwitch				theTraceSwitcher = null;

        protected ComponentPropertyIndexer _CPI = null;
        protected Int32 _iPosition = -1;
        /// <summary>
        /// Base for positioned items read through a ComponentPropertyIndexer; subclasses set
        /// _iPosition and _CPI and then call ReadInitialSettings.
        /// </summary>
        public MicItemBaseClass()
        {
            theTraceSwitcher = new TraceSwitch("MicItemBaseClass", "The Alrinor 'MicItemBaseClass' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicItemBaseClass.MicBaseItemClass()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/MicItemClass.cs 42    10/03/05 11:19 Devuser-a $");

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicItemBaseClass.MicItemBaseClass()");
        }
        public Int32 Position
        {
            get { return _iPosition; }
        }
        protected virtual void ReadInitialSettings(bool bNativeRead)
        {
        }
        /// <summary>
        /// The data folder is taken relative to the application's startup path, not the working
        /// directory.
        /// </summary>
        protected string GetRALVONORootDirectory()
        {
            string appStartDir = System.Windows.Forms.Application.StartupPath;
            return System.IO.Path.Combine(appStartDir, @"Libraries\HWModel");
        }
        public virtual void Update()
        {
        }
    }
}
