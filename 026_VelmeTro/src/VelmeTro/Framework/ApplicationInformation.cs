#region Using directives

using System;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

#endregion

namespace VelmeTro.Framework
{
	/// <summary>
	/// This class holds the information stored in the about box.
	/// </summary>
	public class ApplicationInformation
	{
		
        #region	Data Members

		/// <summary>
		/// Data member is a ResourceManager object
		/// </summary>
		protected ResourceManager theResouceManager;

        /// <summary>
        /// The definition of the Alrinor Tracer
        /// </summary>
		protected TraceSwitch theTraceSwitcher;

        /// <summary>
        /// Product Name
        /// </summary>
        private String productName;
        /// <summary>
        /// Version
        /// </summary>
        private String version;
        /// <summary>
        /// Release
        /// </summary>
        private String release;
        /// <summary>
        /// Type
        /// </summary>
        private String type;

        #endregion

		#region constructor

        /// <summary>
        /// Constructs the ApplicationInformation class.
        /// </summary>
        public ApplicationInformation()
        {
			// The switch name "ApplicationInformation" is what a config file uses to set this
			// tracer's level; TraceVerbose gates every Enter/Leave/Trace call below.
			theTraceSwitcher = new TraceSwitch("ApplicationInformation", "The Alrinor 'ApplicationInformation' Tracer");
			VelmeTro.Framework.Diagnostics.IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ApplicationInformation.ApplicationInformation()");
			VelmeTro.Framework.Diagnostics.IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Libraries/ApplicationInformation/ApplicationInformation.cs 14    2/03/05 19:48 Devuser $");

			// initialize the data members
			InitDataMember();

			VelmeTro.Framework.Diagnostics.IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ApplicationInformation.ApplicationInformation()");
        }
		#endregion

		#region private and protected methods

        /// <summary>
        /// Initializes the data members.
        /// </summary>
        protected void InitDataMember()
        {
			VelmeTro.Framework.Diagnostics.IxleNor.Enter(theTraceSwitcher.TraceVerbose, "ApplicationInformation.InitDataMember()");

			// initialize daten
			theResouceManager = new ResourceManager(
									"VelmeTro.Framework.Resources.ApplicationInformationStrings", 
									System.Reflection.Assembly.GetExecutingAssembly());
            // Application.ProductName and ProductVersion come from the entry assembly's
            // attributes, not from this library.
            productName = Application.ProductName;
            version = Application.ProductVersion;
            // The release label is fixed here and does not follow any assembly attribute.
            release = "R1";

            // GetCallingAssembly is evaluated inside InitDataMember, so the caller is this class's
            // constructor or a subclass; the build number therefore comes from whichever assembly
            // that call frame belongs to, which can differ from the entry assembly.
            AssemblyName assemblyName = Assembly.GetCallingAssembly().GetName();

            type = "[Build: "+assemblyName.Version.Revision+"]";

			VelmeTro.Framework.Diagnostics.IxleNor.Leave(theTraceSwitcher.TraceVerbose, "ApplicationInformation.InitDataMember()");
        }

		#endregion

        #region Proterties

        /// <summary>
        /// Product name
        /// </summary>
        public String ProductName
        {
            get
            {
                return productName;
            }
        }

        /// <summary>
        /// Version number
        /// </summary>
        public String Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>
        /// Release info
        /// </summary>
        public String Release
        {
            get
            {
                return release;
            }
        }

        /// <summary>
        /// Detail about this release
        /// </summary>
        public String Type
        {
            get
            {
                return type;
            }
        }

        #endregion					
	}
}
