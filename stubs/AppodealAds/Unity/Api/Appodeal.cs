// Stand-in for the rest of Appodeal's Unity plugin (not served by any registry): each call goes
// to the one client that AppodealAdsClientFactory makes.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        private static IAppodealAdsClient client;

        private static IAppodealAdsClient Client => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();

        public static void disableLocationPermissionCheck() => Client.disableLocationPermissionCheck();

        public static void initialize(string appKey, int adTypes) => Client.initialize(appKey, adTypes);

        public static bool isLoaded(int adTypes) => Client.isLoaded(adTypes);

        public static void show(int adTypes) => Client.show(adTypes);
    }
}
