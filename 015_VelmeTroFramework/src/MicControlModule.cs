/*
 * Connects a stage position panel in the GUI with microscope stage, focus and objective turret
 * hardware that it obtains from a model plugin. Initialise creates the view and model plugins and
 * caches the main form. The first read of StagePositionPanel then calls InitialiseHardware, which
 * looks up the hardware, subscribes to its position events and pushes the current positions into
 * the panel; the same read also subscribes once to the panel's edit, drive and stop events.
 * Position edits that are in range start asynchronous moves where the hardware supports them. Such
 * a move locks the edited field and, for long moves, shows a stop button until the move-finished
 * event releases them. View updates from hardware and move-finished events go through the main
 * form's Invoke, and Destroy detaches the panel events and destroys both plugins.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.MicControl;

namespace VelmeTro.Framework
{
  /// <summary>
  /// Summary description for MicControlModule.
  /// </summary>
  public class MicControlModule : BaseModule
  {
    // This section defines the common data members.
    protected ResourceManager theResouceManager;
    /// <summary>
    /// Its TraceVerbose level decides whether the Enter and Leave calls in this class log anything;
    /// both constructors create it before their first trace call.
    /// </summary>
    protected System.Diagnostics.TraceSwitch theTraceSwitcher;

    // This section defines the data members that are particular to this plug-in.
    protected class MicControlModuleParameter : PluginParamBase
    {
      /// <summary>
      /// The nested parameter type holds a number and a text that are fixed at construction and
      /// exposed read-only; in this class only GetParameterObject creates one.
      /// </summary>
      protected int theDemoNumber;
      protected string theDemoString;

      public MicControlModuleParameter(int iDemoNumber, string csDemoText)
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

    #region private fields
    /// <summary>
    /// A requested move must exceed this distance before the stop button is shown. For example,
    /// with the stage at X 1000, a request for 7000 differs by 6000, which is above 5000, so the
    /// button appears; a request for 4000 differs by 3000, so it does not.
    /// </summary>
    private const double MinDistXYForStopBtn = 5000.0;
    /// <summary>
    /// This is the focus threshold. A Z request 1500 away from the current focus position shows the
    /// button, while one 800 away does not.
    /// </summary>
    private const double MinDistZForStopBtn = 1000.0;

    /// <summary>
    /// Initialise caches this form, and every Invoke helper below marshals through it, so position
    /// and button updates must not happen before Initialise has run.
    /// </summary>
    private Form mainForm;
    /// <summary>
    /// Initialise creates the view and model as plugins, and Destroy releases them through the
    /// plugin manager. They are null when creation returned another type, and after Destroy.
    /// </summary>
    private MicControlView micControlView;
    private MicControlModel micControlModel;
    /// <summary>
    /// InitialiseHardware looks these hardware objects up from the model. The async and drive
    /// fields are the same objects seen through optional interfaces and stay null when the hardware
    /// lacks them, which selects the synchronous or drive fallbacks in the GUI handlers.
    /// </summary>
    private MicControl.Stage stage;
    private MicControl.IAsyncStage asyncStage;
    private MicControl.Focus focus;
    private MicControl.IDrive focusDrive;
    private MicControl.IAsyncFocus asyncFocus;
    private MicControl.ObjectiveTurret turret;
    /// <summary>
    /// These flags make the panel events subscribe only once and the hardware lookup run only once;
    /// Destroy resets them, so a later setup can run again.
    /// </summary>
    private bool guiEventsInitialised;
    private bool hardwareInitialised;
    /// <summary>
    /// Initialise creates these position updaters once, and each Invoke reuses them.
    /// </summary>
    private delegate void UpdatePositionDelegate(double position);
    private UpdatePositionDelegate updateXPosition;
    private UpdatePositionDelegate updateYPosition;
    private UpdatePositionDelegate updateZPosition;

    /// <summary>
    /// Each field holds the asynchronous move tracked for one axis, or null when there is none;
    /// each move-finished handler inspects the other two to decide whether the stop button can be
    /// hidden.
    /// </summary>
    private MicControl.MicroscopeAsyncResult asyncResultX;
    private MicControl.MicroscopeAsyncResult asyncResultY;
    private MicControl.MicroscopeAsyncResult asyncResultZ;
    /// <summary>
    /// This is the signature of the boolean setters that are marshalled to the form's thread.
    /// </summary>
    private delegate void BoolParamDelegate(bool param);
    #endregion

    #region public properties
    /// <summary>
    /// Returns null until Initialise has created the view. Each read also calls InitialiseHardware,
    /// which does nothing after its first completed run, so the panel shows current positions when
    /// it is first fetched.
    /// </summary>
    public GUI.RALVONOControlPanel StagePositionPanel
    {
      get
      {
        GUI.RALVONOControlPanel controlPanel = null;

        if (null != micControlView)
        {
          InitialiseHardware();
          controlPanel = micControlView.StagePositionControl.Panel; 

          // The panel events are static on StagePosition, so a second subscription would run each
          // handler twice per edit; the flag prevents that.
          if (!this.guiEventsInitialised)
          {
            StagePosition.FocusGUIChanged += new StagePosition.FocusGUIChangedEventHandler(
              this.StagePosition_FocusGUIChanged);

            StagePosition.StageXGUIChanged += new StagePosition.StageGUIChangedEventHandler(
              this.StagePosition_StageXGUIChanged);

            StagePosition.StageYGUIChanged += new StagePosition.StageGUIChangedEventHandler(
              this.StagePosition_StageYGUIChanged);

            StagePosition.FocusDriveGUIChanged += new StagePosition.FocusDriveGUIChangedEventHandler(
              this.StagePosition_FocusDriveGUIChanged);

            StagePosition.StageDriveGUIChanged += new StagePosition.StageDriveGUIChangedEventHandler(
              this.StagePosition_StageDriveGUIChanged);
            
            // Unlike the static StagePosition events above, the stop button event belongs to this
            // view's control instance.
            this.micControlView.StagePositionControl.StopButtonClicked += new EventHandler(StagePositionControl_StopButtonClicked);

            this.guiEventsInitialised = true;
          }
        }

        return controlPanel;
      }
    }
    #endregion

    #region constructors
    /// <summary>
    /// Base constructor without any extra parameters.
    /// </summary>
    public MicControlModule()
    {
      // Both constructors set up the same trace switch, name and resource manager; the
      // parameterised one only logs the parameter it receives.
      theTraceSwitcher  = new System.Diagnostics.TraceSwitch( "MicControlModule",
                                                              "The Alrinor 'MicControlModule' Tracer" );
      IxleNor.Enter( this.theTraceSwitcher.TraceVerbose,
                      "MicControlModule.MicControlModule()" );
      IxleNor.Trace( this.theTraceSwitcher.TraceVerbose,
                      "$Header: /RALVONO/Modules/MicControlModule/MicControlModule.cs 9     17/02/05 14:35 devuser $" );

      csName = "MicControlModule";
      // This call must follow the creation of the trace switch, because InitDataMember traces
      // through it.
      InitDataMember();

      IxleNor.Leave( this.theTraceSwitcher.TraceVerbose,
                      "MicControlModule.MicControlModule()" );
    }

    /// <summary>
    /// Constructor with additional parameters.
    /// </summary>
    public MicControlModule( PluginParamBase plgParameter )
    {
      theTraceSwitcher  = new System.Diagnostics.TraceSwitch( "MicControlModule",
                                                              "The Alrinor 'MicControlModule' Tracer" );
      IxleNor.Enter( this.theTraceSwitcher.TraceVerbose,
                      "MicControlModule.MicControlModule( aryAdditionalParameter({0}) )",
                      plgParameter );
      IxleNor.Trace( this.theTraceSwitcher.TraceVerbose,
                      "$Header: /RALVONO/Modules/MicControlModule/MicControlModule.cs 9     17/02/05 14:35 devuser $" );

      csName = "MicControlModule";
      InitDataMember();

      IxleNor.Leave( this.theTraceSwitcher.TraceVerbose,
                      "MicControlModule.MicControlModule(...)" );
    }

    /// <summary>
    /// Wraps the values in the nested parameter type and returns it as the base type, so callers
    /// need not see the nested class.
    /// </summary>
    public static PluginParamBase GetParameterObject(int iDemoNumber, string csDemoText)
    {
      return new MicControlModuleParameter(iDemoNumber, csDemoText);
    }
    #endregion

    #region public methods
    /// <summary>
    /// Tears down in reverse order of setup: first the panel events, then the view and model
    /// plugins, then the cached hardware references. After this a StagePositionPanel read finds a
    /// null view and returns null.
    /// </summary>
    public override void Destroy()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Destroy()");
      base.Destroy();

      if (this.guiEventsInitialised)
      {
        // Each removal builds a new delegate on the same method and instance, which matches and
        // removes the earlier subscription.
        StagePosition.FocusGUIChanged -= new StagePosition.FocusGUIChangedEventHandler(
          this.StagePosition_FocusGUIChanged);
        StagePosition.StageXGUIChanged -= new StagePosition.StageGUIChangedEventHandler(
          this.StagePosition_StageXGUIChanged);
        StagePosition.StageYGUIChanged -= new StagePosition.StageGUIChangedEventHandler(
          this.StagePosition_StageYGUIChanged);
        StagePosition.FocusDriveGUIChanged -= new StagePosition.FocusDriveGUIChangedEventHandler(
          this.StagePosition_FocusDriveGUIChanged);
        StagePosition.StageDriveGUIChanged -= new StagePosition.StageDriveGUIChangedEventHandler(
          this.StagePosition_StageDriveGUIChanged);
        if (this.micControlView != null)
        {
          this.micControlView.StagePositionControl.StopButtonClicked -= new EventHandler(StagePositionControl_StopButtonClicked);
        }
        this.guiEventsInitialised = false;
      }

      // We need to release the other plugins View and Model
      if (this.micControlView != null)
      {
        // The plugin manager created the view and model plugins, so they are handed back to it
        // rather than just dropped.
        theFramework.PluginManager.DestroyPlugin(this.micControlView);
        this.micControlView = null;
      }
      if (this.micControlModel != null)
      {
        theFramework.PluginManager.DestroyPlugin(this.micControlModel);
        this.micControlModel = null;
        this.focus = null;
        this.asyncFocus = null;
        this.stage = null;
        this.asyncStage = null;
        // Resetting this flag lets InitialiseHardware look the hardware up again once a model
        // exists again.
        this.hardwareInitialised = false;
      } 
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Destroy()");
    }

    /// <summary>
    /// External available function for plug-in initialisation
    /// </summary>
    public override void Initialise()
    {
      // Base initialisation runs first. The updater delegates and the main form are then cached
      // before any plugin is created, so the Invoke helpers have a target once events start
      // arriving.
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Initialise()");
      base.Initialise();

      try
      {
        this.updateXPosition = new UpdatePositionDelegate(this.UpdateXPosition);
        this.updateYPosition = new UpdatePositionDelegate(this.UpdateYPosition);
        this.updateZPosition = new UpdatePositionDelegate(this.UpdateZPosition);
        this.mainForm = theFramework.GUIManager.GetMainForm();
        // The as casts give null if the manager returns a different type; the rest of the class
        // checks the view for null before using it.
        this.micControlView = this.theFramework.PluginManager.CreatePlugin("MicControlView",
          ownerApp) as MicControlView;

        // Processes pending window messages after the view is created and before the model is
        // created.
        Application.DoEvents();
        this.micControlModel = theFramework.PluginManager.CreatePlugin("MicControlModel",
          this.ownerApp) as MicControlModel;
      }
      catch (Exception e)
      {
        // This trace runs whatever the switch level, and the exception is then rethrown so the
        // caller sees the failure.
        IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", 
          e.Message, e.Source, e.StackTrace);
        throw e;
      }
      
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Initialise()");
    }
    #endregion public methods

    #region internal functions
    /// <summary>
    /// Runs at most once until Destroy resets the flag. Hardware is looked up from the model by
    /// key; a missing key or a different type leaves the field null, and each GUI handler then
    /// ignores requests for that device.
    /// </summary>
    public void InitialiseHardware()
    {
      if (!this.hardwareInitialised)
      {
        if (null != micControlModel)
        {
          this.stage = micControlModel.GetMcmObject("stage") as MicControl.Stage;
          if (null != this.stage)
          {
            // The async view is taken only when the stage reports SupportsAsync; otherwise
            // asyncStage stays null and edits use the synchronous moves.
            if (this.stage.SupportsAsync)
            {
              this.asyncStage = this.stage as MicControl.IAsyncStage;
            }
          }

          this.focus = this.micControlModel.GetMcmObject("focus") as MicControl.Focus;
          if (null != this.focus)
          {
            if (this.focus.SupportsAsync)
            {
              this.asyncFocus = this.focus as MicControl.IAsyncFocus;
            }
            // The drive view is taken whether or not async is supported; the focus drive handler
            // uses it for continuous driving.
            this.focusDrive = this.focus as MicControl.IDrive;
          }

          this.turret = this.micControlModel.GetMcmObject("objective_turret") as MicControl.ObjectiveTurret;
        }

        // These static hardware events are subscribed even when the model or devices are missing;
        // the handlers check only for the view.
        MicControl.Focus.PositionChanged
          += new MicControl.Focus.PositionChangedEventHandler(Focus_PositionChanged);
        MicControl.Stage.PositionXChanged += new EventHandler(Stage_PositionXChanged);
        MicControl.Stage.PositionYChanged += new EventHandler(Stage_PositionYChanged);
        // Pushes the current positions into the panel before the flag is set. This goes through
        // mainForm, so Initialise must have run first.
        UpdateViews();
        this.hardwareInitialised = true;
      }
    }
    #endregion

    #region overrided / MICControlModule functions
    /// <summary>
    /// SelfTest, Deactivate and Activate only trace entry and exit; the module does no other work
    /// in them.
    /// </summary>
    public override void SelfTest()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.SelfTest()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.SelfTest()");
    }

    public override void Deactivate()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Deactivate()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Deactivate()");
    }

    public override void Activate()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Activate()");
      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.Activate()");
    }

    /// <summary>
    /// Loads the icon embedded in the assembly under a fixed resource name. Any exception,
    /// including a missing resource, is traced and null is returned, and the second trace then
    /// reports the failed load.
    /// </summary>
    public override Icon GetIcon()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.GetIcon()");

      Icon csIcon = null;
      try
      {
        // Get icon from ressource
        Stream oStreamIcon = GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.MicControlModule.ico");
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

      IxleNor.Trace((null == csIcon), "MicControlModule.GetIcon() Error Icon load failed!");

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.GetIcon() return: {0}", csIcon);
      return (csIcon);
    }
    /// <summary>
    /// Returns a fixed name held in code, not read from the resources.
    /// </summary>
    public override string GetIconName()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.GetIconName()");

      string csIconName = "MicControlModule";

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                     "MicControlModule.GetIconName() return: {0}",
                     csIconName);
      return (csIconName);
    }
    #endregion overrided functions

    #region internal functions
    protected void InitDataMember()
    {
      IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "MicControlModule.InitDataMember()");

      // Binds the resource manager to the string resources embedded in this assembly; strings are
      // loaded only when they are looked up.
      theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.MicControlModuleStrings",
        Assembly.GetExecutingAssembly());

      IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "MicControlModule.InitDataMember()");
    }

    /// <summary>
    /// For Z the position comes from the event arguments, while the X and Y handlers reread the
    /// stage. All three updates go through Invoke, so the panel is changed on the form's thread
    /// whichever thread raises the event.
    /// </summary>
    private void Focus_PositionChanged(object sender, MicControl.FocusPositionChangedEventArgs e)
    {
      if (this.micControlView != null)
      {
        InvokeUpdateZPosition(e.Position);
      }
    }

    private void Stage_PositionXChanged(object sender, EventArgs e)
    {
      if (this.micControlView != null)
      {
        InvokeUpdateXPosition(this.stage.PositionX);
      }
    }

    private void Stage_PositionYChanged(object sender, EventArgs e)
    {
      if (this.micControlView != null)
      {
        InvokeUpdateYPosition(this.stage.PositionY);
      }
    }

    /// <summary>
    /// Seeds the panel with the current hardware positions and skips any device that was not found.
    /// </summary>
    private void UpdateViews()
    {
      if (this.micControlView != null)
      {
        if (this.stage != null)
        {
          InvokeUpdateXPosition(this.stage.PositionX);
          InvokeUpdateYPosition(this.stage.PositionY);
        }
        if (this.focus != null)
        {
          InvokeUpdateZPosition(this.focus.Position);
        }
      }
    }
    /// <summary>
    /// Handles a Z value typed into the panel. An out-of-range value is not sent to the focus; the
    /// field is reset to the actual focus position instead, so with a range of 0 to 25000 a request
    /// of 30000 redisplays the current position. An in-range value moves asynchronously when
    /// possible, otherwise through the synchronous MoveTo.
    /// </summary>
    private void StagePosition_FocusGUIChanged(object sender, FocusGUIChangedEventArgs e)
    {
      if (null != this.focus)
      {
        if (e.Position >= this.focus.MinPosition &&
            e.Position <= this.focus.MaxPosition)
        {
          if (null != this.asyncFocus)
          {
            this.asyncResultZ = this.asyncFocus.MoveToAsync(e.Position, true);
            if (null != this.asyncResultZ)
            {
              // Only a move still in progress is tracked: the field is locked and the finished
              // handler unlocks it later. A move that completed at once leaves the field editable
              // and nothing is subscribed.
              if (this.asyncResultZ.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress)
              {
                this.asyncResultZ.MovementFinished += new EventHandler(this.asyncResultZ_MovementFinished);
                micControlView.StagePositionControl.ZPositionReadOnly = true;
              }
            }
            // Whether the stop button shows depends only on distance, not on whether the move was
            // tracked, and the distance is measured from the position read just after the move was
            // started.
            if (Math.Abs(e.Position - this.focus.Position) > MicControlModule.MinDistZForStopBtn)
            {
              micControlView.StagePositionControl.StopButtonVisible = true;
            }
          }
          else
          {
            this.focus.MoveTo(e.Position);
          }
        }
        else
        {
          InvokeUpdateZPosition(this.focus.Position);
        }
      }
    }

    /// <summary>
    /// Uses the same scheme as the focus handler for the X axis, with the stage's X range and the
    /// larger XY threshold.
    /// </summary>
    private void StagePosition_StageXGUIChanged(object sender, StageGUIChangedEventArgs e)
    {
      if (null != this.stage)
      {
        if (e.Position >= this.stage.MinPositionX &&
            e.Position <= this.stage.MaxPositionX)
        {
          if (null != this.asyncStage)
          {
            this.asyncResultX = this.asyncStage.MoveToXAsync(e.Position, true);
            if (null != this.asyncResultX)
            {
              if (this.asyncResultX.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress)
              {
                this.asyncResultX.MovementFinished += new EventHandler(this.asyncResultX_MovementFinished);
                micControlView.StagePositionControl.XPositionReadOnly = true;
              }
            }
            if (Math.Abs(e.Position - this.stage.PositionX) > MicControlModule.MinDistXYForStopBtn)
            {
              micControlView.StagePositionControl.StopButtonVisible = true;
            }
          }
          else
          {
            this.stage.MoveToX(e.Position);
          }
        }
        else
        {
          // A rejected X value resets the field to the stage's actual X position.
          InvokeUpdateXPosition(this.stage.PositionX);
        }
      }
    }

    /// <summary>
    /// Uses the same scheme for the Y axis, with the stage's Y range and the XY threshold.
    /// </summary>
    private void StagePosition_StageYGUIChanged(object sender, StageGUIChangedEventArgs e)
    {
      if (null != this.stage)
      {
        if (e.Position >= this.stage.MinPositionY &&
            e.Position <= this.stage.MaxPositionY)
        {
          if (null != this.asyncStage)
          {
            this.asyncResultY = this.asyncStage.MoveToYAsync(e.Position, true);
            if (null != this.asyncResultY)
            {
              if (this.asyncResultY.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress)
              {
                this.asyncResultY.MovementFinished += new EventHandler(this.asyncResultY_MovementFinished);
                micControlView.StagePositionControl.YPositionReadOnly = true;
              }
            }
            if (Math.Abs(e.Position - this.stage.PositionY) > MicControlModule.MinDistXYForStopBtn)
            {
              micControlView.StagePositionControl.StopButtonVisible = true;
            }
          }
          else
          {
            this.stage.MoveToY(e.Position);
          }
        }
        else
        {
          InvokeUpdateYPosition(this.stage.PositionY);
        }
      }
    }

    /// <summary>
    /// Runs when the tracked Z move ends. It first detaches itself and clears asyncResultZ, then
    /// hides the stop button only if neither X nor Y is still in progress. For example, with X and
    /// Z moving, Z finishes while X is in progress, so the button stays; when X later finishes with
    /// Y and Z null, the button is hidden.
    /// </summary>
    private void asyncResultZ_MovementFinished(object sender, EventArgs e)
    {
      try
      {
        this.asyncResultZ.MovementFinished -= new EventHandler(this.asyncResultZ_MovementFinished);
        this.asyncResultZ = null;
        bool xInProgress = (null != this.asyncResultX) && 
          (this.asyncResultX.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress);
        bool yInProgress = (null != this.asyncResultY) && 
          (this.asyncResultY.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress); 
        if (!xInProgress && !yInProgress)
        {
          InvokeStopButtonVisible(false);
        }
      }
      finally
      {
        // The unlock sits in finally, so the Z field becomes editable even if the checks or the
        // Invoke above throw.
        InvokeZPositionReadOnly(false);
      }
    }

    /// <summary>
    /// The X counterpart of the Z handler checks Y and Z before hiding the button, and always
    /// unlocks the X field.
    /// </summary>
    private void asyncResultX_MovementFinished(object sender, EventArgs e)
    {
      try
      {
        this.asyncResultX.MovementFinished -= new EventHandler(this.asyncResultX_MovementFinished);
        this.asyncResultX = null;
        bool yInProgress = (null != this.asyncResultY) && 
          (this.asyncResultY.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress); 
        bool zInProgress = (null != this.asyncResultZ) && 
          (this.asyncResultZ.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress);
        if (!yInProgress && !zInProgress)
        {
          InvokeStopButtonVisible(false);
        }
      }
      finally
      {
        InvokeXPositionReadOnly(false);
      }
    }

    /// <summary>
    /// The Y counterpart checks X and Z before hiding the button, and always unlocks the Y field.
    /// </summary>
    private void asyncResultY_MovementFinished(object sender, EventArgs e)
    {
      try
      {
        this.asyncResultY.MovementFinished -= new EventHandler(this.asyncResultY_MovementFinished);
        this.asyncResultY = null;
        bool xInProgress = (null != this.asyncResultX) && 
          (this.asyncResultX.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress);
        bool zInProgress = (null != this.asyncResultZ) && 
          (this.asyncResultZ.CurrentState == MicControl.MicroscopeAsyncResult.State.InProgress);
        if (!xInProgress && !zInProgress)
        {
          InvokeStopButtonVisible(false);
        }
      }
      finally
      {
        InvokeYPositionReadOnly(false);
      }
    }

    /// <summary>
    /// Each Invoke helper runs its setter on the main form's thread and waits for it to finish,
    /// because the move-finished handlers call these helpers directly.
    /// </summary>
    private void InvokeStopButtonVisible(bool visible)
    {
      this.mainForm.Invoke(new BoolParamDelegate(SetStopButtonVisible), new object[] { visible });
    }

    private void SetStopButtonVisible(bool visible)
    {
      this.micControlView.StagePositionControl.StopButtonVisible = visible;
    }

    private void InvokeXPositionReadOnly(bool readOnly)
    {
      this.mainForm.Invoke(new BoolParamDelegate(SetXPositionReadOnly), new object[] { readOnly });
    }

    private void SetXPositionReadOnly(bool readOnly)
    {
      this.micControlView.StagePositionControl.XPositionReadOnly = readOnly;
    }

    private void InvokeYPositionReadOnly(bool readOnly)
    {
      this.mainForm.Invoke(new BoolParamDelegate(SetYPositionReadOnly), new object[] { readOnly });
    }

    private void SetYPositionReadOnly(bool readOnly)
    {
      this.micControlView.StagePositionControl.YPositionReadOnly = readOnly;
    }

    private void InvokeZPositionReadOnly(bool readOnly)
    {
      this.mainForm.Invoke(new BoolParamDelegate(SetZPositionReadOnly), new object[] { readOnly });
    }

    private void SetZPositionReadOnly(bool readOnly)
    {
      micControlView.StagePositionControl.ZPositionReadOnly = readOnly;
    }

    /// <summary>
    /// Stops all asynchronous stage moves and the asynchronous focus move, skipping devices without
    /// async support. This handler neither hides the button nor unlocks fields; only the
    /// move-finished handlers do that.
    /// </summary>
    private void StagePositionControl_StopButtonClicked(object sender, EventArgs e)
    {
      if (null != this.asyncStage)
      {
        this.asyncStage.StopAllAsync();
      }
      if (null != this.asyncFocus)
      {
        this.asyncFocus.StopMoveToAsync();
      }
    }

    /// <summary>
    /// Handles the panel's focus drive control. With async focus and a turret, Up moves
    /// asynchronously to half the working distance of the objective at the turret's current
    /// position, so a working distance of 2000 gives a target of 1000. With no objective there, or
    /// with no async focus or turret, Up starts a continuous upward drive instead. Down moves
    /// asynchronously to MinPosition or drives down, and any other state stops the continuous
    /// drive.
    /// </summary>
    private void StagePosition_FocusDriveGUIChanged(object sender, FocusDriveGUIChangedEventArgs e)
    {
      if (null != this.focus)
      {
        switch (e.DriveState)
        {
          case FocusDriveGUIChangedEventArgs.State.Up:
            if (null != this.asyncFocus && null != this.turret)
            {
              MicControl.Objective obj = this.turret[this.turret.Position];
              if (null != obj)
              {
                double position = 0.0 + (obj.WorkingDistance * 0.5);
                // This move is not stored in asyncResultZ, so it locks no field and does not show
                // the stop button.
                this.asyncFocus.MoveToAsync(position, false);
              }
              else if (null != this.focusDrive)
              {
                this.focusDrive.DriveStart(DriveDirection.Up);
              }
            }
            else if (null != this.focusDrive)
            {
              this.focusDrive.DriveStart(DriveDirection.Up);
            }
            break;
          case FocusDriveGUIChangedEventArgs.State.Down:
            if (null != this.asyncFocus)
            {
              // This async move is not tracked either, so the Z field stays editable while it
              // runs.
              this.asyncFocus.MoveToAsync(this.focus.MinPosition, false);
            }
            else if (null != this.focusDrive)
            {
              this.focusDrive.DriveStart(DriveDirection.Down);
            }
            break;
          default:
            if (null != this.focusDrive)
            {
              this.focusDrive.DriveStop();
            }
            break;
        }
      }
    }

    /// <summary>
    /// Acts only if the stage implements IDriveStage. For X or Y, Up and Down start a continuous
    /// drive in that direction, and any other state stops the drive on that axis; other axis values
    /// are ignored.
    /// </summary>
    private void StagePosition_StageDriveGUIChanged(object sender, StageDriveGUIChangedEventArgs e)
    {
      if (null != this.stage)
      {
        MicControl.IDriveStage driveStage = this.stage as MicControl.IDriveStage;
        if (null != driveStage)
        {
          switch (e.Axis)
          {
            case StageDriveGUIChangedEventArgs.StageAxis.X:
              switch (e.DriveState)
              {
                case StageDriveGUIChangedEventArgs.State.Up:
                  driveStage.DriveStartX(DriveDirection.Up);
                  break;
                case StageDriveGUIChangedEventArgs.State.Down:
                  driveStage.DriveStartX(DriveDirection.Down);
                  break;
                default:
                  driveStage.DriveStopX();
                  break;
              }
              break;
            case StageDriveGUIChangedEventArgs.StageAxis.Y:
              switch (e.DriveState)
              {
                case StageDriveGUIChangedEventArgs.State.Up:
                  driveStage.DriveStartY(DriveDirection.Up);
                  break;
                case StageDriveGUIChangedEventArgs.State.Down:
                  driveStage.DriveStartY(DriveDirection.Down);
                  break;
                default:
                  driveStage.DriveStopY();
                  break;
              }
              break;
          }
        }
      }
    }

    /// <summary>
    /// These setters run on the form's thread through Invoke and skip the update when the view or
    /// its control is null.
    /// </summary>
    private void UpdateXPosition(double position)
    {
      if (null != this.micControlView && null != this.micControlView.StagePositionControl)
      {
        this.micControlView.StagePositionControl.UpdateXPosition(position);
      }
    }

    private void UpdateYPosition(double position)
    {
      if (null != this.micControlView && null != this.micControlView.StagePositionControl)
      {
        this.micControlView.StagePositionControl.UpdateYPosition(position);
      }
    }

    private void UpdateZPosition(double position)
    {
      if (null != this.micControlView && null != this.micControlView.StagePositionControl)
      {
        this.micControlView.StagePositionControl.UpdateZPosition(position);
      }
    }

    /// <summary>
    /// Marshals through the cached delegate and blocks until the form's thread has applied the
    /// update; mainForm must already be set by Initialise.
    /// </summary>
    private void InvokeUpdateXPosition(double position)
    {
      this.mainForm.Invoke(this.updateXPosition, new object[] { position });
    }

    private void InvokeUpdateYPosition(double position)
    {
      this.mainForm.Invoke(this.updateYPosition, new object[] { position });
    }

    private void InvokeUpdateZPosition(double position)
    {
      this.mainForm.Invoke(this.updateZPosition, new object[] { position });
    }
    #endregion internal functions
  }
}
