using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Every plugin must be derived from this class.
    /// </summary>
    public abstract class BasePlugin : IBasePlugin
    {
        /// <summary>
        /// Base class constructor.
        /// </summary>
        public BasePlugin()
        {
            // Plugins default to a single shared instance; derived classes may change this via
            // AllowedInstances.
            allowedInstances = createMode.Single;
        }

        /// <summary>Declaration of an event executed on destroy</summary>
        public delegate void OnDestroy(object sender, EventArgs args);

        /// <summary>Event that is raised at destroy (protected, use <see cref="evDestroy"/> for subscriptions).</summary>
        protected event OnDestroy theDestroy;

        /// <summary>Event that is raised at destroy.</summary>
        public event OnDestroy evDestroy
        {
            add
            {
                theDestroy += value; 
            }
            remove
            {
                theDestroy -= value;
            }
        }

        /// <summary>
        /// This method is called immediately before the object is removed from PluginManager.
        /// </summary>
        public virtual void Destroy()
        {
            // Subscribers receive a null EventArgs.
            if (theDestroy != null) theDestroy(this, null);
        }

        /// <summary>
        /// will be invoked if facility says 'allowed' (see <see cref="IFrameworkFacilities.IsSaveFacilityPermitted"/>).
        /// </summary>
        public virtual void SelfTest()
        {
   
        }

        /// <summary>
        /// This method is called right after the object creation by <see cref="VelmeTro.Framework.PluginManager"/>
        /// The method is normally used to initialize internal data before they are accessed by other objects.
        /// </summary>
        /// <param name="frameworkManagers">Interfaces that plugin can use.</param>
        public void Initialise(
            IFrameworkServices frameworkManagers
            )
        {
            // Must run before any derived code that uses theFramework, such as BasicProcessing
            // creating its view.
            theFramework = frameworkManagers;
        }


        /// <summary>
        /// will be invoked automatically after instantiating. 
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Determines whether the given objects are the same instance
        /// </summary>
        /// <param name="obj">any plugin to test against component</param>
        /// <returns>true if identical, false if not</returns>
        public bool IsSameInstance(IBasePlugin obj)
        {
            // Compares identity only, never equality of content.
            return object.ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Indicates what 'flavour' of instance the 'Plugin' supports
        /// </summary>
        public createMode AllowedInstances
        {
            get
            {
                return allowedInstances;
            }
            set
            {
                allowedInstances = value;
            }
        }

        /// <summary>
        /// Describes what to do with the Plugin when calling 'PluginManager.CreatePlugin'
        /// if it already exists !!!
        /// </summary>
        protected createMode allowedInstances; //determines what to do if called
        // 'PluginManager.CreatePlugin' and it already exists !!!

        public string Name
        {
            get
            {
                return csName;
            }
        }
        /// <summary>
        /// Unique name to retrieve Plugin instance by 'PluginManager.CreatePlugin'.
        /// </summary>
        /// <remarks>The csName string is allocated by the contructor of a plugin by use a fixed, write-protected string.
        /// This string is unique and looks like 'VelmeTro.Framework.BasicProcessing'.</remarks>
        protected string csName; 




        /// <summary>
        /// Gets or sets the application that owns the plugin.
        /// </summary>
        public OwnerApplication OwnerApp
        {
            get
            {
                return ownerApp;
            }
            set
            {
                ownerApp = value;
            }
        }

        /// <summary>
        /// Retrieves the internal version number out of the assembly version as 'major.minor.build'.
        /// </summary>
        /// <returns>The internal version number.</returns>
        public string GetInternalVersionNumber()
        {
            short majorStringVar  = -1;
            short minorStringVar  = -1;
            short revisionStringVar  = -1;

            // Fails when theAssembly is unset; only BaseModule sets it in the shown code.
            GetInternalVersionNumber(ref majorStringVar, ref minorStringVar, ref revisionStringVar);
            return (majorStringVar.ToString() + "." + minorStringVar.ToString() + "." + revisionStringVar.ToString());
        }

        /// <summary>
        /// Retrieves the internal version number out of the assembly version
        /// which is specified by the '[AssemblyVersion]' attribute.
        /// </summary>
        public void GetInternalVersionNumber( ref short sMajor, ref short sMinor, ref short sRevision)
        {
            AssemblyName exeAssemblyName = theAssembly.GetName();
            // The third part is Build, not Revision, despite the parameter name; each part is cast
            // to short, so values above 32767 wrap.
            sMajor = (short)exeAssemblyName.Version.Major;
            sMinor = (short)exeAssemblyName.Version.Minor;
            sRevision = (short)exeAssemblyName.Version.Build;
        }


        protected IFrameworkServices theFramework;
        protected OwnerApplication ownerApp;
        protected Assembly theAssembly;
        protected logMode modeForLog = logMode.Off;
    }//END public abstract class BasePlugin : IBasePlugin


    /// <summary>
    /// This is the base class for every module. See also <see cref="VelmeTro.Framework.PluginManager"/>.
    /// </summary>
    /// <remarks>A module must declare plugin objects - every plugin is derived from <b>'BaseXXX'</b> (e.g. 'BaseModule').<br/>
    /// These plugins can be retrieved with <see cref="VelmeTro.Framework.PluginManager.CreatePlugin"/>
    /// and destroyed with <see cref="VelmeTro.Framework.PluginManager.DestroyPlugin"/>
    /// </remarks>
    public abstract class BaseModule : BasePlugin, IBaseModule
    {
        /// <summary>
        /// Base class constructor.
        /// </summary>
        public BaseModule()
            :
            base()
        {
            // Records the assembly of whoever called this constructor, which is the derived
            // module's constructor, so version lookups read that module's assembly.
            this.theAssembly = System.Reflection.Assembly.GetCallingAssembly();
        }



        /// <summary>
        /// This method is called if module's dialog is activated. It has to return a bunch of
        /// controls which are combined to a tree like structure. Every Control needs a valid
        /// 'Tag' variable which is filled with an integer values starting with 0 for the first.
        /// This 'Tag'-variable also needs to be identical with the coresponding image index value 
        /// inside the 'ImageList' coming from the function 'GetIconImageList'.
        /// Every Control needs a valid 'Text' as well because this string is shown on the left side
        /// inside the parent window - the taskpanel with infobar. So the modul-view is split in two areas:<br/>
        /// <code>+------+--------------------+<br/>
        ///|      |                    |<br/>
        ///| tree |      dialog        |<br/>
        ///|      |                    |<br/>
        ///+------+--------------------+</code> 
        /// This function is related to the <see cref="Activate"/>-method.
        /// </summary>
        /// <returns>the root controls</returns>
        public virtual Control[] GetControl()
        {
            // Derived modules that are shown must override this; the base always throws.
            throw new System.Exception("Not allowed to be here!");
        }



        /// <summary>
        /// Will be invoked by the main application first. Call 'base.Deactivate();' as
        /// first statement!
        /// </summary>
        /// <remarks>Every module must override this method to implement its own deactivation procedure.
        /// At the end of this method the view should be invisible. It is called befor any new module is activated.
        /// The first statement should always be 'base.Deactivate();'.
        /// This function is realted to the <see cref="Activate"/>-method.<br/>
        /// The base class implementation does nothing and can be deleted.
        /// </remarks>
        public virtual void Deactivate()
        {
        }




        /// <summary>
        /// Will be invoked by the main application.
        /// </summary>
        /// <remarks>Every module must override this method to implement its own activation procedure.
        /// At the end of this method the view becomes visible.<br/>
        /// This function is realted to the <see cref="GetControl"/>-method.<br/>
        /// The base class implementation does nothing and can be deleted.
        /// </remarks>
        public virtual void Activate()
        {
        }





        /// <summary>
        /// Returns the application's main icon file to be used as an 'System.Drawing.Icon' object.
        /// The icon is drawn at the left side of the applications command window.
        /// </summary>
        /// <returns>
        /// The application window's main icon. The returned object needs to be deleted after usage!<br/>
        /// If no icon is available, a 'null'-object is returned.
        /// </returns>
        public virtual System.Drawing.Icon GetIcon()
        {
            throw new System.Exception("Not allowed to be here!");
        }




        public virtual string GetIconName()
        {
            throw new System.Exception("Not allowed to be here!");
        }




        /// <summary>
        /// Retrieve the external module version number (product name) out of the asseblies
        /// custom attribute '[AssemblyInformationalVersion]'. It is wirte-protected and independent
        /// to the version number which is specified by the [AssemblyVersion]' attribute.
        /// Format as double digit decimal number.
        /// </summary>
        /// <returns>The external module version number.</returns>
        public virtual string GetProductVersionNumber()
        {
            short majorStringVar = -1;
            short minorStringVar = -1;
            short servicePackStringVar = -1;

            GetProductVersionNumber(ref majorStringVar, ref minorStringVar, ref servicePackStringVar);
            return (majorStringVar.ToString() + "." + minorStringVar.ToString() + "." + servicePackStringVar.ToString());
        }

        /// <summary>
        /// Retrieve the external module version number (product name) out of the asseblies
        /// custom attribute '[AssemblyInformationalVersion]'. It is wirte-protected and independent
        /// to the version number which is specified by the [AssemblyVersion]' attribute.
        /// Format as double digit decimal number.
        /// </summary>
        public virtual void GetProductVersionNumber(ref short sMajor, ref short sMinor, ref short sServicePack)
        {

            AssemblyInformationalVersionAttribute aiva = (AssemblyInformationalVersionAttribute)
                                                          Attribute.GetCustomAttribute(this.theAssembly, typeof(AssemblyInformationalVersionAttribute));


            // A module without the informational version attribute cannot report a product version
            // and throws here.
            if (null == aiva)
            {
                throw new Exception("There is no product number available for this plugin!\n" +
                    "Please specify a product number by use the following statement: '[assembly: AssemblyInformationalVersion(\"1.0.0\")]'");
            }
            else
            {
                string vn = aiva.InformationalVersion;
                System.Text.RegularExpressions.Regex separator = new System.Text.RegularExpressions.Regex("[.]");
                // A version string with no '.' leaves all three values at their incoming values,
                // -1 from the string overload, without error.
                if (separator.Match(vn).Success)
                {
                    string[] versionNumberPiece = separator.Split(vn);
                    if (3 == versionNumberPiece.Length)
                    {
                        sMajor = Convert.ToInt16(versionNumberPiece[0]);
                        sMinor = Convert.ToInt16(versionNumberPiece[1]);
                        sServicePack = Convert.ToInt16(versionNumberPiece[2]);
                    }
                    else
                    {
                        throw new Exception("Wrong product version number specified in module!\n" +
                            "Please use a product number like '1.0.0'.");
                    }
                }
            }
        }

    }//END public abstract class BaseModule : BasePlugin, IBaseModule
}


namespace VelmeTro.Framework
{
    /// <summary>
    /// Basic Processing themodule class.
    /// </summary>
    /// <remarks>see <seealso cref=	"VelmeTro.Framework.BaseModule"/><br/>
    /// Overwrite the <see cref="VelmeTro.Framework.BaseModule"/> class to implement your own module.
    /// You can use the IntelliSense functionality for function overrides.
    /// </remarks>
    public class BasicProcessing : BaseModule
    {
        #region Plugin Parameter Class

        /// <summary>
        /// This is a sample for a module parameter class. Derive from <see cref="VelmeTro.Framework.PluginParamBase"/>
        /// and implement your own parameter class.
        /// </summary>
        protected class BasicProcessingParameter : PluginParamBase
        {
            /// <summary>Test define</summary>
            protected int theDemoNumber;

            /// <summary>Test define</summary>
            protected string theDemoString;

            /// <summary>Test contructor</summary>
            /// <param name="iDemoNumber">Test parameter #1</param>
            /// <param name="csDemoText">Test parameter #2</param>
            public BasicProcessingParameter(int iDemoNumber, string csDemoText)
            {
                this.theDemoNumber = iDemoNumber;
                this.theDemoString = csDemoText;
            }

            /// <summary>Testfunction for usage test</summary>
            public int DemoNumber
            {
                get
                {
                    return this.theDemoNumber;
                }
            }
            /// <summary>Testfunction for usage test</summary>
            public string DemoString
            {
                get
                {
                    return this.theDemoString;
                }
            }
        }//END protected class BasicProcessingParameter : PluginParamBase
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BasicProcessing()
            :
            base()
        {
            // The switch name "BasicProcessing" selects the trace level from configuration;
            // verbose output appears only when it is enabled.
            theTraceSwitcher = new System.Diagnostics.TraceSwitch("BasicProcessing", "The Alrinor 'BasicProcessing' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.BasicProcessing()", new object[0]);
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Modules/BasicProcessing/BasicProcessing.cs 2     22/09/04 14:25 Smith-a $", new object[0]);
            // csName must be set before the plugin is looked up by name.
            this.csName = "BasicProcessing";
            InitDataMember();
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.BasicProcessing()", new object[0]);
       }
 
        /// <summary>
        /// Constructor with additional custom parameter object, created be use of 
        /// <b><see cref="VelmeTro.Framework.BasicProcessing.GetParameterObject"/> (...)</b>.
        /// </summary>
        /// <param name="plgParameter">The custom parameter object.</param>
        public BasicProcessing(
            PluginParamBase plgParameter
            )
            :
            base()
        {
            theTraceSwitcher = new System.Diagnostics.TraceSwitch("BasicProcessing", "The Alrinor 'BasicProcessing' Tracer");
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.BasicProcessing( aryAdditionalParameter({0}) )", new object[] { plgParameter });
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Modules/BasicProcessing/BasicProcessing.cs 2     22/09/04 14:25 Smith-a $", new object[0]);

            this.csName = "BasicProcessing";
            InitDataMember();

            // An exact type match is required, so a subclass of the parameter type is ignored; a
            // null parameter throws.
            if (typeof(BasicProcessingParameter) == plgParameter.GetType())
            {
                // The values are read into locals and not kept.
                int iDemoNumber = ((BasicProcessingParameter)plgParameter).DemoNumber;
                string csDemoString = ((BasicProcessingParameter)plgParameter).DemoString;
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.BasicProcessing(...)", new object[0]);
        }//END public BasicProcessing( PluginParamBase plgParameter)    


        /// <summary>
        /// Function to retrieve the parameter object for BasicProcessing.
        /// </summary>
        /// <param name="iDemoNumber">Test-Paramter #1.</param>
        /// <param name="csDemoText">Test-Parameter #2.</param>
        /// <returns>Custom parameter object based on <see cref="VelmeTro.Framework.PluginParamBase"/>.</returns>
        public static PluginParamBase GetParameterObject(int iDemoNumber, string csDemoText)
        {
            return new BasicProcessingParameter(iDemoNumber, csDemoText);
        }
        #endregion


        #region IBasePlugin Members

        /// <summary>
        /// Will be invoked by eXposure application to determine whether plugin is allowed to run.
        /// </summary>
        public override void SelfTest()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.SelfTest()", new object[0]);
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.SelfTest()", new object[0]);
        }
        #endregion


        #region Overrides
        /// <summary>
        /// This method will be called immediately before the object is destroyed.
        /// Overwrite <see cref="VelmeTro.Framework.BasePlugin"/>'s interface!
        /// </summary>
        public override void Destroy()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.Destroy()", new object[0]);
            // Destroy subscribers are notified before the view is torn down, so they can still
            // reach it.
            base.Destroy();

            try
            {
                if (null != processingView)
                {
                    theFramework.PluginManager.DestroyPlugin(processingView);
                    // Cleared so a second Destroy does not destroy the view again.
                    processingView = null;
                }//END if (null != view)
            }//END try
            catch (Exception e) //if (...) { throw } doesn't work => taskritical
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", new object[] { e.Message, e.Source, e.StackTrace });
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.Destroy()", new object[0]);
        }//END public override void Destroy()



        /// <summary>
        /// The method is normally used to initialize internal data before they are accessed by other objects.
        /// Overwrite <see cref="VelmeTro.Framework.BasePlugin"/>'s interface.
        /// </summary>
        public override void Initialise()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.Initialise()", new object[0]);
            base.Initialise();
            //Get the first view to show up.

            try
            {
                if (null == processingView)
                {
                    // The view is looked up by name through the plugin manager; a failure or a
                    // non-BaseView result leaves processingView null, and Activate and Deactivate
                    // then do nothing.
                    processingView = theFramework.PluginManager.CreatePlugin("BasicProcessingView", ownerApp) as BaseView;
                }//END if (null == view)
            }//END try
            catch (Exception e)
            {
                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", new object[] { e.Message, e.Source, e.StackTrace });
            }

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.Initialise()", new object[0]);
        }//END public override void Initialise()


        /// <summary>
        /// This method will be invoked by the main application right befor the processing-view becomes
        /// invisible due to a view/modul change. There for the functions <b>'Deactivate'</b>/<b>'Activate'</b>
        /// are always matching.
        /// Overwrite <see cref="VelmeTro.Framework.BasePlugin"/>'s interface.
        /// </summary>
        /// <remarks>
        /// Every module must implemnt its own 'Deactivate' function. Therfore use the IntelliSense to
        /// overrite the function and just use 'base.Deactivate();' if nothing should happen.
        /// </remarks>
        public override void Deactivate()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.Deactivate()", new object[0]);
            try
            {
                if (null != processingView)
                {
                    processingView.Deactivate();
                }//END if (null != view)
            }//END try
            catch (Exception e) //if (...) { throw } doesn't work => taskritical
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", new object[] { e.Message, e.Source, e.StackTrace });
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.Deactivate()", new object[0]);
        }//END public override void Deactivate()


        /// <summary>
        /// This method will be invoked by the main application right after the processing-view become visible
        /// due to a view/modul change. There for the functions <b>'Deactivate'</b>/<b>'Activate'</b> are
        /// always matching.
        /// Overwrite <see cref="VelmeTro.Framework.BaseModule"/>'s interface.
        /// </summary>
        public override void Activate()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.Activate()", new object[0]);
            try
            {
                if (null != processingView)
                {
                    processingView.Activate();
                }//END if (null != view)
            }//END try
            catch (Exception e) //if (...) { throw } doesn't work => taskritical
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", new object[] { e.Message, e.Source, e.StackTrace });
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.Activate()", new object[0]);
        }//END public override void Activate()


        /// <summary>
        /// This function retrieves the main modul icon. The icon will be shown in the get-image
        /// dialog. This icon must be stored inside the dll. It can be retrieved with the following
        /// function:<br/><br/>
        /// </summary>
        /// <returns>
        /// The application window's main icon. The returned object needs to be deleted after usage!<br/>
        /// If no icon is available, a 'null'-object is returned.
        /// </returns>
        public override System.Drawing.Icon GetIcon()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.GetIcon()", new object[0]);
            System.Drawing.Icon icon = null;

            try
            {
                // The resource name must match the embedded file's full namespace path; a missing
                // resource returns a null stream, which throws in the Icon constructor and is
                // caught below.
                System.IO.Stream myStream = GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.BasicProcessing.ico");
                icon = new System.Drawing.Icon(myStream);
            }
            catch (Exception e) //if (...) { throw } doesn't work => taskritical
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", new object[] { e.Message, e.Source, e.StackTrace });
            }

            // Logs whenever the icon could not be loaded, independent of the trace switch level.
            IxleNor.Trace(null == icon, "BasicProcessing.GetIcon() Error Icon load failed!", new object[0]);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.GetIcon() return: {0}", new object[] { icon });

            return icon;
        }//END public override System.Drawing.Icon GetIcon()


        /// <summary>
        /// Retrieves the modules main icon name e.g. "BasicProcessing".
        /// </summary>
        /// <returns>Main icon name</returns>
        public override string GetIconName()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.GetIconName()", new object[0]);
            System.String strRetVal = "BasicProcessing";

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.GetIconName() return: {0}", new object[] { strRetVal });

            return strRetVal;
        }//END public override string GetIconName()
        #endregion


        #region Automatically added Function
        //Automatically added init function.
        /// <summary>Test function to add code<see cref="VelmeTro.Framework.BasePlugin"/></summary>
        /// <remarks>Automatic added reference to
        /// <see cref="VelmeTro.Framework.BasePlugin"/>
        /// </remarks>
        protected void InitDataMember()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "BasicProcessing.InitDataMember()", new object[0]);
            // Resources are taken from this executing assembly, which may differ from theAssembly
            // used for version lookup.
            this.theResouceManager = new System.Resources.ResourceManager("VelmeTro.Framework.BasicProcessingStrings", System.Reflection.Assembly.GetExecutingAssembly());
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "BasicProcessing.InitDataMember()", new object[0]);
        }//END protected void InitDataMember()
        #endregion


        #region Module Variables
        /// <summary>Test string is replaced by menuelements from xml</summary>
        protected System.Resources.ResourceManager theResouceManager;

        /// <summary>AlrinorFramework trace switch</summary>
        protected System.Diagnostics.TraceSwitch theTraceSwitcher;

        /// <summary>BasicProcessing test view</summary>
        private BaseView processingView;
        #endregion
    }//END class BasicProcessing : BaseModule
}
