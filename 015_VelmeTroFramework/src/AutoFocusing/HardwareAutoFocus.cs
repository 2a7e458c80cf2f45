/*
 * Runs focusing through a hardware autofocus unit as a synchronous auto-focus method. Initialise
 * must come first: it records the camera and whether it was live, looks up the "dcaf" unit,
 * fetches its two interfaces by number, and when both exist gives the init object the microscope
 * unit, parameter file name and image source. OnStep reads GlobalFocus from the lazily created
 * setup to pick the mode, runs the autofocus once, restarts live imaging if the camera was live at
 * Initialise, and returns false on every path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Security.Permissions;

using VelmeTro.GUI;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.AutoFocusing
{
  public class HardwareAutoFocus : AutoFocusMethod, IAutoFocusSetup
  {
    #region IAutoFocusSetup Members
    /// <summary>
    /// The setter casts to HardwareAutoFocusSetup, so a setup of another type throws
    /// InvalidCastException; a null value passes the cast and is then rejected by internalSetup.
    /// </summary>
    AutoFocusSetupBase IAutoFocusSetup.Setup
    {
      get
      {
        return internalSetup;
      }

      set
      {
        internalSetup = (HardwareAutoFocusSetup)value;
      }
    }
    #endregion

    public HardwareAutoFocus()
    {
      m_resource = new ResourceManager("VelmeTro.Framework.Resources.AutofocusModelStrings", Assembly.GetExecutingAssembly());
    }

    #region IAutoFocus Members

    public override string Name
    {
      get
      {
        return m_resource.GetString("HardwareAutoFocus.Name");
      }
    }

    public override string Description
    {
      get
      {
        return m_resource.GetString("HardwareAutoFocus.Description");
      }
    }

    public override bool IsAsynchronous
    {
      get
      {
        return false;
      }
    }

    #endregion

    #region Setup

    /// <summary>
    /// The getter creates a default setup on first use and so never returns null; the setter
    /// rejects null.
    /// </summary>
    private HardwareAutoFocusSetup internalSetup
    {
      get
      {
        if (m_setup == null)
          m_setup = new HardwareAutoFocusSetup();

        return m_setup;
      }
      set
      {
        if (value == null)
          throw new ArgumentNullException("Setup", "Must supply a valid setup.");
        
        m_setup = value;
      }
    }

    public HardwareAutoFocusSetup Setup
    {
      get
      {
        return internalSetup;
      }
      set
      {
        internalSetup = value;
      }
    }

    #endregion


    /// <summary>
    /// If either argument is null, nothing is stored and a later OnStep runs no focus.
    /// </summary>
    public void Initialise(CameraHWModel imageSource, HWModelWrp hwModel)
    {
      if (imageSource != null && hwModel != null)
      {
        m_imageSource = imageSource;
        wasOriginallyLive = imageSource.IsLive;

        HardwareModel.Unit dc_af;
        HardwareModel.Interfaces ints;

        dc_af = hwModel.GetUnit("dcaf");
        ints = dc_af.GetInterfaces();

        if (ints != null)
        {
          HardwareModel.Interface intf = ints.FindInterface(12545);
          // Each field is cleared before its lookup, so a repeated call that finds no interface
          // leaves it null rather than keeping one from an earlier call.
          m_dcInit = null;
          if (intf != null)
            m_dcInit = intf.GetObject() as HardwareModel.DCAutofocusInit;

          intf = ints.FindInterface(12544);
          m_autoFocus = null;
          if (intf != null)
            m_autoFocus = intf.GetObject() as HardwareModel.Autofocus;

          if (m_dcInit != null && m_autoFocus != null)
          {
            m_dcInit.SetMicroscope(hwModel.GetUnit("detect-a-discovery"));
            m_dcInit.SetParametersFileName("autofocus.xml");
            m_dcInit.SetImageSource(imageSource.ImageSourceUnit);
          }
        }
      }
    }

    Autofocus m_autoFocus = null;
    DCAutofocusInit m_dcInit = null;
    HardwareAutoFocusSetup m_setup;
		private bool wasOriginallyLive;

    ResourceManager m_resource = null;

		CameraHWModel m_imageSource;

		protected override bool OnStep()
		{
			EAutofocusMode mode = EAutofocusMode.AFMODE_FLAG_SEEK_LOCAL;
			if(Setup.GlobalFocus)
				mode = EAutofocusMode.AFMODE_FLAG_START_GLOBAL;

			// If Initialise did not find the autofocus interface, m_autoFocus is null here and
			// no focus run takes place.
			if(m_autoFocus == null)
				return false;
			m_autoFocus.RunAutofocus((int)mode);

			// Live imaging is restarted only if the camera was live when Initialise ran.
			if(wasOriginallyLive && m_imageSource != null)
				m_imageSource.StartLive();

			return false;
		}
  }

  [Serializable ()]
  public class HardwareAutoFocusSetup : AutoFocusSetupBase
  {
    public HardwareAutoFocusSetup() : base()
    {
    }

    /// <summary>
    /// NonSerialized means a deserialized setup always has GlobalFocus false, whatever was saved.
    /// </summary>
    [NonSerialized]
    bool m_global;

    public bool GlobalFocus
    {
      get
      {
        return m_global;
      }
      set
      {
        m_global = value;
      }
    }
  }
}
