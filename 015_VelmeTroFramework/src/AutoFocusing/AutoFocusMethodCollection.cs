namespace VelmeTro.Framework.AutoFocusing {
	using System;
	using System.Collections;

	/// <summary>
	/// Keeps methods in two places that are created on the first Add: a Hashtable keyed by Name for
	/// lookup and an ArrayList that keeps insertion order for the indexer. Each added method's
	/// StepCompleted and FocusCompleted are relayed as the collection's own events, so a listener
	/// can subscribe once for all methods. Several IList members throw NotSupportedException.
	/// </summary>
	public sealed class AutoFocusMethodCollection : IList {
		public void Add(AutoFocusMethod method) {
			if(m_methods == null) {
				m_methods = new Hashtable();
				m_arr = new ArrayList();
			}
			// Hashtable.Add throws ArgumentException on a duplicate Name. This happens before the
			// list add and the event subscriptions, so a rejected method leaves the collection
			// unchanged.
			m_methods.Add(method.Name, method);
			m_arr.Add(method);

			method.StepCompleted += new EventHandler(method_StepCompleted);
			method.FocusCompleted += new EventHandler(method_FocusCompleted);
		}

		public void Remove(AutoFocusMethod method) {
			if(m_methods == null) {
				return;
			}

			m_methods.Remove(method.Name);
			m_arr.Remove(method);

			// Unsubscribing with a new delegate works because delegates compare equal by target
			// and method.
			method.StepCompleted -= new EventHandler(method_StepCompleted);
			method.FocusCompleted -= new EventHandler(method_FocusCompleted);
		}

		/// <summary>
		/// The method that raised the event is not passed on; subscribers always see the collection
		/// as sender.
		/// </summary>
		private void method_StepCompleted(object sender, EventArgs e) {
			OnStepCompleted();
		}

		private void method_FocusCompleted(object sender, EventArgs e) {
			OnFocusCompleted();
		}

		public event System.EventHandler StepCompleted;
		private void OnStepCompleted() {
			if(StepCompleted != null) {
				StepCompleted(this, System.EventArgs.Empty);
			}
		}
		public event System.EventHandler FocusCompleted;
		private void OnFocusCompleted() {
			if(FocusCompleted != null) {
				FocusCompleted(this, System.EventArgs.Empty);
			}
		}

		public bool IsSynchronized {
			get {
				return false;
			}
		}

		public int Count {
			get {
				if(m_methods == null) {
					return 0;
				}
				return m_methods.Count;
			} 
		}

		public bool Contains(AutoFocusMethod method) {
			if(m_methods == null) {
				return false;
			}
			return m_methods.ContainsValue(method);
		}

		public void CopyTo(System.Array array, int index) {
			throw new NotImplementedException("CopyTo not supported.");
		}

		public object SyncRoot {
			get {
				return null;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return null;
		}

		// IList        
		public bool IsReadOnly {
			get { 
				return false;
			}
		}
		public object this[int index] {
			get {
				// Reads the insertion-ordered list. An index outside 0..Count-1 throws
				// ArgumentOutOfRangeException.
				return m_arr[index];
			}
			set {
				throw new NotSupportedException("Cannot set using the index.");
			}
		}
		public void RemoveAt(int index) {
			throw new NotSupportedException("Cannot remove items");
		}
		public void Insert(int index, object value) {
			throw new NotSupportedException("Cannot insert items");
		}

		void IList.Remove(object value) {
			throw new NotSupportedException("Cannot remove items");
		}
		bool IList.Contains(object value) {
			return m_methods.ContainsValue(value);
		}
		public void Clear() {
			if(m_methods == null) {
				return;
			}
			m_methods.Clear();
			m_arr.Clear();
		}
		public int IndexOf(object value) {
			throw new NotSupportedException("Cannot remove items");
		}

		int IList.Add(object value) {
			if(!(value is AutoFocusMethod)) {
				throw new System.InvalidOperationException("Can only add AutoFocusMethod types.");
			}

			Add((AutoFocusMethod)value);
			return 0;
		}

		public bool IsFixedSize {
			get {
				// Mirrors IsReadOnly, so it reports false.
				return IsReadOnly;
			}
		}

		private Hashtable m_methods;
		private ArrayList m_arr;
	}
}
