using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// Client containing abstract methods for a CustomNativeAd object.
    public interface ICustomNativeTemplateClient
    {
        // Gets the template ID for this custom native ad.
        string GetTemplateId();

        // Gets an image asset for the given key.
        byte[] GetImageByteArray(string key);

        // Gets the list of available asset names.
        List<string> GetAvailableAssetNames();

        // Gets a string asset for the given key.
        string GetText(string key);

        // Performs the click action for the given asset key.
        void PerformClick(string assetName);

        // Records an impression event.
        void RecordImpression();
    }
}
