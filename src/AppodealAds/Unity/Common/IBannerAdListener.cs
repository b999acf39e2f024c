namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// A <c>BannerView</c>'s event listener.
	/// </summary>
    public interface IBannerAdListener
    {
        // Gets called when banner is loaded. You can activate it from here.
        void onBannerLoaded();
        // Gets called when banner could not load an ad.
        void onBannerFailedToLoad();
        // Gets called when banner is shown.
        void onBannerShown();
        // Gets called when banner is clicked.
        void onBannerClicked();
    }
}
