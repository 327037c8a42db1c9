#region


#endregion

namespace GoogleMobileAds.Common{
    /// <summary>
    /// Ad lifecycle events passed on from the native ad listener.
    /// </summary>
    interface IAdListener{

		// The following methods are relayed from AdListener.
		void FireAdLoaded();

		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}
}
