/*
 * Callbacks that a banner ad source invokes on load, failure, show and click.
 */
namespace AppodealAds.Unity.Common {
	public interface IBannerAdListener {
		void onBannerLoaded();

        void onBannerFailedToLoad();

        void onBannerShown();

        void onBannerClicked();
	}
}
