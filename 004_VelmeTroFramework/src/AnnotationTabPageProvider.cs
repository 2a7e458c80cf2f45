/*
 * Adapts an imaging tab page to ITabPageProvider: the host calls the explicit TabPageActivated and
 * TabPageDeactivated methods, and each raises the matching public event for subscribers with empty
 * event arguments.
 */
using System;

using VelmeTro.SubControls;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Provides the annotation ui
    /// </summary>
	public class AnnotationTabPageProvider : ITabPageProvider
	{
		private RALVONOTabPageImaging _tabPage;

		/// <summary>
		/// Stores the given page as is, so a null page is kept and later returned unchanged through
		/// TabPage.
		/// </summary>
		public AnnotationTabPageProvider(RALVONOTabPageImaging tabPage)
		{
			_tabPage = tabPage;
        }

        #region ITabPageProvider

        event EventHandler _tabPageActivated;
        /// <summary>
        /// These add and remove accessors route subscriptions to the private delegate field, so
        /// only this class can invoke it.
        /// </summary>
        public event EventHandler TabPageActivated
        {
            add { _tabPageActivated += value; }
            remove { _tabPageActivated -= value; }
        }

        event EventHandler _tabPageDeactivated;
        public event EventHandler TabPageDeactivated
        {
            add { _tabPageDeactivated += value; }
            remove { _tabPageDeactivated -= value; }
        }

        RALVONOTabPageImaging ITabPageProvider.TabPage
        {
            get { return _tabPage; }
        }

        void ITabPageProvider.TabPageDeactivated()
        {
            OnTabPageDeactivated(EventArgs.Empty);
        }

        void ITabPageProvider.TabPageActivated()
        {
            OnTabPageActivated(EventArgs.Empty);
        }

        protected void OnTabPageActivated(EventArgs e)
        {
            // The delegate is null while nobody is subscribed, so invoking it without this check
            // would throw.
            if (_tabPageActivated != null)
            {
                _tabPageActivated(this, e);
            }
        }

        protected void OnTabPageDeactivated(EventArgs e)
        {
            if (_tabPageDeactivated != null)
            {
                _tabPageDeactivated(this, e);
            }
        }
        #endregion
    }
}
