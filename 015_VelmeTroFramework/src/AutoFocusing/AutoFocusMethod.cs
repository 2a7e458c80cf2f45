/*
 * Abstract base for a focus routine that callers run one step at a time. Step runs the subclass's
 * OnStep, then raises StepCompleted. When OnStep returns false it also raises FocusCompleted and
 * clears the init flag, so the next Step first resets and empties the results. Subclasses record
 * results through AddResult into a synchronized list, and GetResults and LastResult read them
 * back.
 */
namespace VelmeTro.Framework.AutoFocusing {

	using System;
	using System.Collections;

	public abstract class AutoFocusMethod : IAutoFocusSetup {
      protected abstract bool OnStep();
      public virtual bool IsAsynchronous {
         get { return true; }
      }

		public abstract string Name {
			get;
		}

		public abstract string Description {
			get;
		}

		/// <summary>
		/// The explicit setter discards the value and the getter returns null, unless a subclass
		/// re-implements the interface.
		/// </summary>
		AutoFocusSetupBase IAutoFocusSetup.Setup {
			get { return null; }
			set { }
		}

		public FocusResult[] GetResults() {
			FocusResult[] rv = new FocusResult[m_results.Count];
			m_results.CopyTo(rv);
			return rv;
		}

		public FocusResult LastResult {
			get {
				// An empty list yields FocusResult.Empty rather than an index exception.
				if(m_results.Count == 0) { return FocusResult.Empty; }
				return (FocusResult)(m_results[m_results.Count - 1]);
			}
		}

		public void Reset() {
         m_init = true;
			internalReset();
			OnReset();
		}

		public bool Step() {
         // The first Step after construction, or after a finished focus, calls Reset.
         if(!m_init) {
            Reset();
         }

			bool rv = OnStep();
			OnStepCompleted();
			if(!rv) {
				OnFocusCompleted();
			}
			return rv;
		}

		public override string ToString() {
			return this.Name;
		}

		protected virtual void OnReset() { }
		protected void AddResult(FocusResult result) {
			m_results.Add(result);
		}

		public event System.EventHandler StepCompleted;
		protected void OnStepCompleted() {
			if(StepCompleted != null) {
				StepCompleted(this, System.EventArgs.Empty);
			}
		}

		public event System.EventHandler FocusCompleted;
		protected void OnFocusCompleted() {
			if(FocusCompleted != null) {
				FocusCompleted(this, System.EventArgs.Empty);
			}
         m_init = false;
		}

		private void internalReset() {
			m_results.Clear();
		}

		private bool m_init;
		private System.Collections.ArrayList m_results = ArrayList.Synchronized(new System.Collections.ArrayList());

	}
}
