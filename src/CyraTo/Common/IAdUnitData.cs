/*
 * Contract that supplies ad setup values: string arrays per ad format for two networks, and single
 * strings for the other store and app settings.
 */
namespace CyraTo.Common
{
    public interface IAdUnitData
    {
        string[] GetAdmobBanner();

        string[] GetAdmobInterstitial();

        string[] GetAdmobReward();

        string[] GetAdmobNative();

        string[] GetFacebookBanner();

        string[] GetFacebookInterstitial();

        string GetUnityAdsStore();

        string GetChartboostIdApp();

        string GetChartboostSignature();

        string GetStoreIdentifier();
    }
}
