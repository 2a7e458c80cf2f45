using System;
using System.IO;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Helper class to influence the minor part of graphical layout
	/// </summary>
	/// 
	public class Skinner
	{
		public Skinner()
		{
		}

		private const string purchase_id		= "PURCHASE_ID_PLACEHOLDER";
		private const string reg_name			= "VelmeTro";
		private const string company			= "VelmeTro";
		private const string e_mail			= "licensing@vendor.example";
		private const string licence_key		= "LICENCE_KEY_PLACEHOLDER";
		static public	bool  skinOK	= false;

		/// <summary>
		/// assigns a skin to the toplevel forms
		/// </summary>
		/// <param name="bGlobal">specifies whether application.run was used</param>
		/// <remarks>
		/// bGlobal should be true in connection with application.run and forms that use
		/// several toolwindows, false otherwise
		/// </remarks>
		static public void Start(bool bGlobal)
		{
			try
			{
				// The SkinCrafter object is created only once; later calls reuse it until
				// Terminate clears it.
				if (theSkinObject == null) 
				{
					DMSoft.SkinCrafter.Init();
					theSkinObject = new DMSoft.SkinCrafter();
					theSkinObject.InitLicenKeys(purchase_id, reg_name, company, e_mail, licence_key);

				}
				// Runs on every call, including calls that reuse an existing object.
				theSkinObject.InitDecoration(bGlobal);

				string sFileName;

				// The skin file is taken from the executable's folder, not the working directory.
				sFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "LASOverXP.skf");

				// If the file is missing, skinOK stays unchanged, so a first Start leaves skinning
				// off.
				if(File.Exists(sFileName))
				{
					theSkinObject.LoadSkinFromFile(sFileName);
					theSkinObject.ApplySkin();
					skinOK = true;
				}
			}
			catch
			{
				// don't decorate on failure
				skinOK = false;
			}
		}

		static public void Stop()
		{
			// DeInitDecoration runs only after a skin was applied; the object is kept for a later
			// Start.
			if (skinOK)
			{
				theSkinObject.DeInitDecoration();
			}
			skinOK = false;
		}

		/// <summary>
		/// adds a window handle to the list of windows to decorate
		/// </summary>
		/// <param name="theHandle">handle to decorate</param>
		static public void Decorate(int theHandle)
		{
			// Without a loaded skin, the handle is ignored.
			if (skinOK)
			{
				theSkinObject.DoDecorate(theHandle);
			}
		}

		/// <summary>
		/// removes a window handle from the list of decorated windows
		/// </summary>
		/// <param name="theHandle">handle to doesn't decorate</param>
		static public void DontDecorate(int theHandle)
		{
			if (skinOK)
			{
				theSkinObject.DoNotDecorate(theHandle);
			}
		}

        public static event EventHandler PauseSkinning;
        public static event EventHandler ResumeSkinning;

        /// pauses skinning
        static public void PauseDecoration()
        {
            // These calls only raise the events, with a null sender, and do nothing without
            // subscribers.
            if (PauseSkinning != null)
                PauseSkinning(null, EventArgs.Empty);
        }

        /// resumes skinning
        static public void ResumeDecoration()
        {
            if (ResumeSkinning != null)
                ResumeSkinning(null, EventArgs.Empty);
        }


        /// <summary>
        /// Terminates execution of SkinCrafter
        /// </summary>
        static public void Terminate()
        {
            // The object is cleared so the next Start calls Init and creates a new one.
            DMSoft.SkinCrafter.Terminate();
            theSkinObject = null;
        }

		static public DMSoft.SkinCrafter theSkinObject = null;
	}
}
