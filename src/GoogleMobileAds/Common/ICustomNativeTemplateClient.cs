namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Access to one loaded custom native ad's assets, looked up by asset key.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id of the loaded CustomNativeAd
        string GetTemplateId();

        // Gets the image bytes of the Image asset with the given key.
        byte[] GetImageByteArray(string key);

        // Gets the available asset keys.
        List<string> GetAvailableAssetNames();

        // Gets the text value with the given asset key.
        string GetText(string key);

        // Performs the click action of the custom native ad defined by the custom native ad's template provider.
        void PerformClick(string assetName);

        // Records an impression to the underlying provider.
        void RecordImpression();
    }
}
