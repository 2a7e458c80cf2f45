/*
 * Keeps a list of tab page providers and relays tab-switch notifications to them, matching each
 * provider to a page by comparing its TabPage reference. PreviousTabPageDeactivated notifies the
 * providers of the page losing focus and NewTabPageActivated those of the page gaining it; a null
 * page notifies nobody. The constructor flag decides whether one page may have several providers:
 * when false, Register rejects a second provider for the same page and each notification stops at
 * the first match; when true, every matching provider is notified in registration order.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SubControlsLib = VelmeTro.SubControls;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Keeps the registered tab page providers and notifies them on tab page changes.
	/// </summary>
	public class TabPageManager : ITabPageManager
	{
		private TabPageProviderCollection tabPageProviders;
        /// <summary>
        /// Fixed at construction; the parameterless constructor leaves it false.
        /// </summary>
        private bool allowMultipleProvidersOfSameTabPage;
		public TabPageManager()
		{
			tabPageProviders = new TabPageProviderCollection();
            allowMultipleProvidersOfSameTabPage = false;
		}
        public TabPageManager(bool allowMultipleTabPageProviders)
        {
            tabPageProviders = new TabPageProviderCollection();
            allowMultipleProvidersOfSameTabPage = allowMultipleTabPageProviders;
        }

        #region ITabPageManager Members
        public void PreviousTabPageDeactivated(VelmeTro.SubControls.RALVONOTabPageImaging previousActiveTabPage)
		{
			if( previousActiveTabPage != null )
			{
				foreach( ITabPageProvider tabPageprovider in tabPageProviders)
				{
					if(tabPageprovider.TabPage == previousActiveTabPage)
					{
						tabPageprovider.TabPageDeactivated();
                        // Without multiple providers, Register allows at most one match per page,
                        // so stopping here only skips the rest of the scan.
                        if (!allowMultipleProvidersOfSameTabPage)
                        {
                            break;
                        }
					}
				}
			}
		}

		public void NewTabPageActivated(VelmeTro.SubControls.RALVONOTabPageImaging newActiveTabPage)
		{
			if( newActiveTabPage != null )
			{
                foreach (ITabPageProvider tabPageprovider in tabPageProviders)
				{
					if(tabPageprovider.TabPage == newActiveTabPage)
					{							
						tabPageprovider.TabPageActivated();
                        if (!allowMultipleProvidersOfSameTabPage)
                        {
                            break;
                        }
					}
				}
			}
		}

		/// <summary>
		/// Example: with the flag true, two providers returning the same page both register, and
		/// activating that page calls TabPageActivated on each in the order they were added; with
		/// the flag false, the second Register throws and the list is left unchanged.
		/// </summary>
		public virtual void Register(ITabPageProvider newTabPageProvider )
		{
			//check a provider is not already registered with the same tabpage
            bool ok = true;   
            if (!allowMultipleProvidersOfSameTabPage)
            {
                foreach (ITabPageProvider tabPageprovider in tabPageProviders)
                {
                    // The comparison is by reference, so two distinct page objects with the same
                    // caption do not clash.
                    if (tabPageprovider.TabPage == newTabPageProvider.TabPage)
                    {
                        ok = false;
                        break;
                    }
                }
            }

			if( ok )
			{
				tabPageProviders.Add(newTabPageProvider);
			}
			else
			{
				throw new ArgumentException("A provider already exists for this tab page");
			}
		}

		/// <summary>
		/// Removal goes through the collection's Equals-based lookup; CollectionBase throws
		/// ArgumentException if the provider is not registered.
		/// </summary>
		public virtual void Unregister(ITabPageProvider tabPageProvider)
		{
			tabPageProviders.Remove(tabPageProvider);
		}
        #endregion
	}
    #region Tabpage provider collections
    /// <summary>
    /// Collection to hold all the registered tab page providers
    /// </summary>
    public class TabPageProviderCollection : System.Collections.CollectionBase
    {

        /// <summary>
        /// Indexer property to allow usage of []
        /// </summary>
        /// <param name="index">index of the list to set</param>
        /// <returns>The tab page provider</returns>
        public ITabPageProvider this[int index]
        {
            get
            {
                return this.List[index] as ITabPageProvider;
            }
            set
            {
                this.List[index] = value;
            }
        }

        public int Add(ITabPageProvider value)
        {
            return (List.Add(value));
        }

        public int IndexOf(ITabPageProvider value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, ITabPageProvider value)
        {
            List.Insert(index, value);
        }

        public void Remove(ITabPageProvider value)
        {
            List.Remove(value);
        }

        public bool Contains(ITabPageProvider value)
        {
            return (List.Contains(value));
        }
    }
    #endregion
}
