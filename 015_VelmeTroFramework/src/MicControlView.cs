using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

using VelmeTro.Framework.Diagnostics;
using VelmeTro.GUI;


namespace VelmeTro.Framework
{
  /// <summary>
  /// MicControlView View
  /// </summary>
  public class MicControlView : BaseView
  {
    // This section defines the common data members.
    protected ResourceManager theResourceManager;
    /// <summary>
    /// Trace switch whose verbose level controls the entry and exit tracing in this view.
    /// </summary>
    protected System.Diagnostics.TraceSwitch theTraceSwitcher;

    /// <summary>
    /// Created lazily by StagePositionControl, so all callers share a single instance.
    /// </summary>
    private StagePosition stagePositionControl;

    // This section defines the data members that are particular to this plug-in.
    protected class MicControlViewParameter : PluginParamBase
    {
      protected int theDemoNumber;
      protected string theDemoString;

      public MicControlViewParameter(int iDemoNumber, string csDemoText)
      {
        theDemoNumber = iDemoNumber;
        theDemoString = csDemoText;
      }

      public int DemoNumber
      {
        get
        {
          return theDemoNumber;
        }
      }

      public string DemoString
      {
        get
        {
          return theDemoString;
        }
      }
    }

    #region constructors
    /// <summary>
    /// Constructor for Base
    /// </summary>
    public MicControlView()
    {
      theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicControlView",
                                                            "The Alrinor 'MicControlView' Tracer");

      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.MicControlView()");
      IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,
                      "$Header: /RALVONO/Views/MicControlView/MicControlView.cs 3     2/09/04 11:16 devuser $");

      csName = "MicControlView";

      InitDataMember();

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.MicControlView()");
    }
    /// <summary>
    /// Constructor for paramized version
    /// </summary>
    /// <param name="plgParameter"></param>
    public MicControlView(PluginParamBase plgParameter)
    {
      theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicControlView",
                                                            "The Alrinor 'MicControlView' Tracer");

      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.MicControlView( aryAdditionalParameter({0}) )",
                     plgParameter);
      IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,
                      "$Header: /RALVONO/Views/MicControlView/MicControlView.cs 3     2/09/04 11:16 devuser $");

      csName = "MicControlView";

      InitDataMember();

      // The parameter values are read only when the exact parameter type matches; a subclass does
      // not pass this check. A null parameter would throw at GetType.
      if (typeof(MicControlViewParameter) == plgParameter.GetType())
      {
        int dummyNumber = ((MicControlViewParameter)plgParameter).DemoNumber;
        string dummyString = ((MicControlViewParameter)plgParameter).DemoString;
      }

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.MicControlView(...)");
    }

    /// <summary>
    /// Returns a parameter object for the constructor that accepts a PluginParamBase.
    /// </summary>
    public static PluginParamBase GetParameterObject(int iDemoNumber, string csDemoText)
    {
      return new MicControlViewParameter(iDemoNumber, csDemoText);
    }
    #endregion

    #region overrided functions
    /// <summary>
    /// The Destroy()-function is called once by the framework at the end of the 
    /// specified owner application. This function should save all necessary infomation,
    /// to prepare a complete destroing of the module.
    /// </summary>
    public override void Destroy()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.Destroy()");
      base.Destroy();
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.Destroy()");
    }
    /// <summary>
    /// Thei Initialise()-function is called after a plug-in was created. This function 
    /// reads the default configuration and initialises the plug-in components.
    /// </summary>
    public override void Initialise()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.Initialise()");
      base.Initialise();
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.Initialise()");
    }
    /// <summary>
    /// The SelfTest()-function is called to check the hard- and software requirements of
    /// the module. In case of fails the function should return an appropriate exception
    /// </summary>
    public override void SelfTest()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.SelfTest()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.SelfTest()");
    }
    /// <summary>
    /// The Deactivate()-function is always called before a view is destroed. The function
    /// might be used to disconnect objects or to get the current setting.
    /// </summary>
    public override void Deactivate()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.Deactivate()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.Deactivate()");
    }
    /// <summary>
    /// The Activate()-functionis called after the plug-in was initialised or if the window of 
    /// the plug-in is getting to the foreground. Use this function to connect e.g. external 
    /// events or to do something special when a view is made visible.
    /// </summary>
    public override void Activate()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.Activate()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.Activate()");
    }
    /// <summary>
    /// This function is used to get the windows control of the view. 
    /// </summary>
    public override Control GetControl()
    {
      // This view has no control of its own; the panel is reached through StagePositionControl
      // instead.
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.GetControl()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.GetControl() return:");
      return (null);
    }
    #endregion

    #region MicControlView properties
    /// <summary>
    /// Provides access to StagePosition control of the MicControlView
    /// </summary>
    public StagePosition StagePositionControl
    {
      get
      {
        StagePosition umCntrl = null;

        // The resource manager must already be set by InitDataMember, which both constructors call
        // before this property can be used.
        if (this.stagePositionControl == null)
        {
          this.stagePositionControl = new StagePosition(this.theResourceManager);
        }

        if (this.stagePositionControl != null)
        {
          umCntrl = this.stagePositionControl;
        } // if

        return umCntrl;

      } // get
    } // StagePositionControl
    #endregion MicControlView properties

    #region overrided / MicControlView functions
    public override Icon GetIcon()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.GetIcon()");

      Icon csIcon = null;
      try
      {
        // Get icon from ressource
        Stream oStreamIcon = GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.MicControlView.ico");
        csIcon = new Icon(oStreamIcon);
      }       // try ... catch
      catch (Exception e) // File might not have been found?
      {
        IxleNor.Trace(
          true,
          "Exception Message: {0}; Source: {1}; StackTrace: {2}",
          e.Message,
          e.Source,
          e.StackTrace
          );
      }

      IxleNor.Trace((null == csIcon), "MicControlView.GetIcon() Error Icon load failed!");

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.GetIcon() return: {0}", csIcon);
      return (csIcon);
    }
    public override string GetIconName()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.GetIconName()");

      string csIconName = "MicControlView";

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                     "MicControlView.GetIconName() return: {0}",
                     csIconName);
      return (csIconName);
    }
    #endregion overrided functions

    #region internal functions
    /// <summary>
    /// Creates the resource manager that is later passed to the StagePosition control.
    /// </summary>
    protected void InitDataMember()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlView.InitDataMember()");

      theResourceManager = new ResourceManager("VelmeTro.Framework.Resources.MicControlViewStrings",
        Assembly.GetExecutingAssembly());

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlView.InitDataMember()");
    }
    #endregion internal functions
  }
}
