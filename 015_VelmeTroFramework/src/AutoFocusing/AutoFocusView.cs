using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;
using VelmeTro.Framework.Design;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.GUI;
using VelmeTro.SubControls;

namespace VelmeTro.Framework.AutoFocusing
{
  /// <summary>
  /// Summary description for AutoFocusView.
  /// </summary>
  public class AutoFocusView : BaseView, IDisposable
  {
    /// <summary>
    /// Disposes the created configuration controls and the focus control.
    /// </summary>
    public void Dispose()
    {
      // Only controls actually created by GetControl are disposed; entries still holding null are
      // skipped by the check below.
      if (m_controls != null)
      {
        IDisposable disposable;
        // The dictionary values are Control instances, and Control implements IDisposable, so the
        // assignment below needs no cast.
        foreach (Control control in m_controls.Values)
        {
          disposable = control;
          if (disposable != null)
            disposable.Dispose();
        }
      }

      if (m_focusControl != null)
        m_focusControl.Dispose();
    }

    #region Class member access
    /// <summary>
    /// Class member access
    /// </summary>

    // Tracer
    private System.Diagnostics.TraceSwitch	m_trace = null;

    /// <summary>
    /// Created once in InitDataMember and exposed through AutoFocusHost; most public members
    /// forward to it, so it must exist before any of them are used.
    /// </summary>
    AutoFocusControl m_focusControl = null;

    ResourceManager m_resource;

    string TabPageTitle
    {
      get
      {
        return m_resource.GetString("AutoFocusView.TabPageTitle");
      }
    }

    /// <summary>
    /// Created lazily by GetControl. It maps a control type to its instance, or to null until first
    /// requested, and only types registered here can ever be created.
    /// </summary>
    HybridDictionary m_controls = null;

    /// <summary>
    /// The setup panel currently shown in the tab page, kept so that it can be removed before
    /// another one is added and again on Destroy.
    /// </summary>
    RALVONOControlPanel m_prevPan = null;

    void RemovePrevious()
    {
      if (m_prevPan != null)
        theFramework.GUIManager.RemoveCollapsiblePanel(TabPageWorkflowTopic,
                                                       TabPageTitle,
                                                       m_prevPan);
    }

    RALVONOTabPageImaging m_focusTab = null;

    /// <summary>
    /// Provides access to this view's AutoFocusControl.
    /// </summary>
    public AutoFocusControl AutoFocusHost
    {
      get
      {
        return m_focusControl;
      }
    }

    /// <summary>
    /// Provides access to this view's RALVONOTabPageImaging.
    /// </summary>
    public RALVONOTabPageImaging AutoFocusTab
    {
      get
      {
        // Created on first access so that Initialise and Destroy both work on the same tab page
        // instance.
        if (m_focusTab == null)
          m_focusTab = new RALVONOTabPageImaging(TabPageTitle);

        return m_focusTab;
      }
    }

    /// <summary>
    /// Never assigned in the shown code, so it keeps the default value of its type.
    /// </summary>
    readonly WorkflowTopic TabPageWorkflowTopic;
    #endregion Class member access

    #region Constructor/Destructor
    /// <summary>
    /// Constructor/Destructor
    /// </summary>
	  public AutoFocusView()
    {
      // Create a switch
      m_trace = new System.Diagnostics.TraceSwitch("AutoFocusView","The Alrinor 'AutoFocusView' Tracer");
 
      // INSTRUMENTATION START *********************************
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::AutoFocusView()");
      // INSTRUMENTATION CHECKPOINT ****************************
      IxleNor.Trace(m_trace.TraceVerbose, "$Header: /RALVONO/Views/AutoFocusView/AutoFocusView.cs 1     10/12/04 13:56 jdoe $");
      // INSTRUMENTATION CHECKPOINT ****************************
      // INSTRUMENTATION STOP **********************************
 
      csName = "AutoFocusView";

      // Builds the resource manager and the focus control, so that TabPageTitle and AutoFocusHost
      // can be used as soon as the constructor returns.
      InitDataMember();
  
      // INSTRUMENTATION START *********************************
      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::AutoFocusView()");
      // INSTRUMENTATION STOP **********************************
    }

    /// <summary>
    /// Destroy the package
    /// </summary>
    public override void Destroy()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::Destroy()");
    
      base.Destroy();

      // The GUI removals below still read AutoFocusHost.AFControl and m_prevPan after this
      // disposal, so they run on disposed objects.
      Dispose();

      theFramework.GUIManager.RemoveCollapsiblePanel(TabPageWorkflowTopic, TabPageTitle, AutoFocusHost.AFControl);
      // Only removes the setup panel if ShowControl added one.
      RemovePrevious();
      theFramework.GUIManager.RemoveTabPage(TabPageWorkflowTopic, AutoFocusTab);

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::Destroy()");
    }
    #endregion Constructor/Destructor

    #region IView Member
    /// <summary>
    /// override virtual method
    /// </summary>
    public override void Initialise()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::Initialise()");
      base.Initialise();
      try
      {
        theFramework.GUIManager.AddTabPage(TabPageWorkflowTopic, AutoFocusTab);
        // Position 0 places the method panel first; setup panels from ShowControl go in at
        // position 1, below it.
        theFramework.GUIManager.AddCollapsiblePanel(TabPageWorkflowTopic, TabPageTitle, AutoFocusHost.AFControl, 0);
      }
      catch (Exception e)
      {
        IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", e.Message, e.Source, e.StackTrace);
        // Rethrown after logging so that a failed registration still reaches the framework.
        throw;
      }
      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::Initialise()");
    }


    /// <summary>
    /// override virtual method
    /// </summary>
    public override void SelfTest()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::SelfTest()");

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::SelfTest()");
    }

    /// <summary>
    /// override virtual method
    /// </summary>
    public override void Deactivate()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::Deactivate()");

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::Deactivate()");
    }

    /// <summary>
    /// override virtual method
    /// </summary>
    public override void Activate()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::Activate()");

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::Activate()");
    }

    /// <summary>
    /// override virtual method
    /// </summary>
    public override Control GetControl()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::GetControl()");
    
      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::GetControl() return:");      

      return null;

    }

    /// <summary>
    /// override virtual method
    /// </summary>
    public override Icon GetIcon()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::GetIcon()");

      Icon Icon = null;

      try
      {
          Stream IconStream;

          // get the filename and stream for the component icon
          IconStream = this.GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.AutoFocusView.ico");

          // create the icon to returns
          Icon = new Icon(IconStream);
      }
      catch (Exception e)
      {
        IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", e.Message, e.Source, e.StackTrace);
        throw;
      }

      // Logs only when no icon was created.
      IxleNor.Trace(null == Icon, "AutoFocusView::GetIcon() Error Icon load failed!");

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::GetIcon() return: {0}", Icon);

      return Icon;
    }

    /// <summary>
    /// override virtual method
    /// </summary>
    public override string GetIconName()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::GetIconName()");

      // find the icon for component view
      string IconName = "AutoFocusView";

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::GetIconName() return: {0}", IconName);
      
      return IconName;
    }
    #endregion IView Member

    #region Private Methodes

    /// <summary>
    /// Initialise the data member
    /// </summary>
    private void InitDataMember()
    {
      IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusView::InitDataMember()");

      // intialise the data member
      m_resource = new ResourceManager("VelmeTro.Framework.Resources.AutoFocusViewStrings", Assembly.GetExecutingAssembly());

      IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusView::InitDataMember()");

      m_focusControl = new AutoFocusControl();
    }
    #endregion Private Methodes

    #region Public Interface

    /// <summary>
    /// Activates/Deactivates the logic for the 'Start' button
    /// </summary>
    public bool CanStart { get{return AutoFocusHost.CanStart;} set{AutoFocusHost.CanStart=value;} }

    /// <summary>
    /// Provides access to the auto focusing methods available.
    /// </summary>
    public IList Methods
    {
      get
      {
        return AutoFocusHost.Methods;
      }

      set
      {
        AutoFocusMethod method;
        // Each entry is checked and appended in order. If an entry is not an AutoFocusMethod, the
        // ones before it are already added and the exception names its index.
        for (int i = 0; i < value.Count; i++)
        {
          method = value[i] as AutoFocusMethod;
          if (method == null)
          {
            throw new ArgumentException("AutoFocusView.NotAMethod", "Methods [" + i + "]");
          }
          // Entries are appended, so setting Methods twice adds the second list after the first.
          AutoFocusHost.Methods.Add(method);
        }
        // Selects the first method. This also runs when the list is empty.
        AutoFocusHost.SelectedMethodIndex = 0;
      }
    }

    /// <summary>
    /// Gets/Sets the number of progress steps required in the auto focusing process.
    /// </summary>
    public int ProgressMax
    {
      get
      {
        return AutoFocusHost.ProgressMax;
      }
      set
      {
        AutoFocusHost.ProgressMax = value;
      }
    }

    /// <summary>
    /// Gets the Control instance in indicated.
    /// </summary>
    /// <param name="type">The interface type of the <see cref="Control"/> to retrieve.</param>
    /// <returns>The <see cref="Control"/> if it has one; <b>null</b> if not.</returns>
    public Control GetControl(Type type)
    {
      Control ret = null;

      if (m_controls == null)
      {
        m_controls = new HybridDictionary();
        // HWFocusControl is the only type registered, so any other type makes this method return
        // null.
        m_controls.Add(typeof(HWFocusControl), null);
      }

      if (m_controls.Contains(type))
      {
        ret = (Control)m_controls[type];
        if (ret == null)
        {
          // Needs a public parameterless constructor. The instance is created once and then
          // cached.
          ret = (Control)Activator.CreateInstance(type);

          // The view forwards the host's SetupChanged through its own event, so subscribers need
          // no reference to the individual panels.
          if (ret is ILMSPanelHost)
              ((ILMSPanelHost)ret).SetupChanged += methodSetupChanged;

          m_controls[type] = ret;
        }
      }

      return ret;
    }

    /// <summary>
    /// Triggers the display of the a certain configuration <see cref="Control"/>.
    /// </summary>
    /// <param name="type">The interface type of the <see cref="Control"/> which configuration should be displayed.</param>
    public void ShowControl(Type type)
    {
      ILMSPanelHost host = null;
      if (type != null)
        host = GetControl(type) as ILMSPanelHost;

      // Runs even when type is null or no host is found, so ShowControl(null) simply hides the
      // current setup panel.
      RemovePrevious(); // Remove a previous collapsible panel
      
      if (host != null)
      {
        // Save this for future removal
        m_prevPan = host.Panel;

        // Position 1 keeps the setup panel below the method panel, which was added at position 0.
        theFramework.GUIManager.AddCollapsiblePanel(TabPageWorkflowTopic, TabPageTitle, host.Panel, 1);
      }
      else
        m_prevPan=null;
    }

    private EventHandler m_setupChanged;

    /// <summary>
    /// Raised when setup values have been changed by a user action.
    /// </summary>
    public event EventHandler SetupChanged
    {
      // The add and remove accessors are synchronized so that concurrent subscriptions do not lose
      // handlers.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {m_setupChanged += value;}
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove {m_setupChanged -= value;}
    }

    /// <summary>
    /// Raised when the 'Start' button is clicked.
    /// </summary>
    public event EventHandler StartClicked
    {
      add
      {
        AutoFocusHost.StartClicked += value;
      }
      remove
      {
        AutoFocusHost.StartClicked -= value;
      }
    }

    /// <summary>
    /// Raised when the selected method is changed.
    /// </summary>
    public event EventHandler SelectedMethodChanged
    {
      add
      {
        AutoFocusHost.SelectedMethodChanged += value;
      }
      remove
      {
        AutoFocusHost.SelectedMethodChanged -= value;
      }
    }

    /// <summary>
    /// Call this method to notify the host view that progress has been made in the current AF sequence.
    /// </summary>
    /// <remarks>Increments the progress bar one step.</remarks>
    public void IncrementProgress()
    {
      AutoFocusHost.IncrementProgress();
    }

    /// <summary>
    /// Call this method after the AutoFocus method has completed.
    /// </summary>
    /// <remarks>Finalises the GUI logic.</remarks>
    public void Complete()
    {
      AutoFocusHost.Complete();
    }

    /// <summary>
    /// Call this method after the AutoFocus method has started.
    /// </summary>
    /// <remarks>Puts the GUI in a state so that it can track progress.</remarks>
    public void Started()
    {
      AutoFocusHost.Started();
    }
    #endregion

    #region Events
    private void methodSetupChanged(object sender, EventArgs e)
    {
      // Checked for null because no one may have subscribed.
      if (m_setupChanged != null)
        m_setupChanged(sender, e);
    }
    #endregion
  }
}
