// Stand-in for Appodeal's client interface: the calls that Api.Appodeal forwards.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void disableLocationPermissionCheck();

        void initialize(string appKey, int adTypes);

        bool isLoaded(int adTypes);

        void show(int adTypes);
    }
}
