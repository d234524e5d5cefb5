// Stand-in for Appodeal's Android SDK (no ad network here): an ad type counts as loaded once it
// was initialized, and showing a loaded one prints a line naming it.
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        private int initialized;

        public void disableLocationPermissionCheck() { }

        public void initialize(string appKey, int adTypes) => initialized |= adTypes;

        public bool isLoaded(int adTypes) => (initialized & adTypes) != 0;

        /// <summary>Type 1 is the interstitial that GameGUI asks for.</summary>
        public void show(int adTypes)
        {
            if (isLoaded(adTypes))
                Console.WriteLine("Appodeal shows " + (adTypes == 1 ? "interstitial" : "ad type " + adTypes));
        }
    }
}
