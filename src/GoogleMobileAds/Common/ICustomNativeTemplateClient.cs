namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Asset keys for GetText and GetImageByteArray come from GetAvailableAssetNames.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the ID of this custom native template.
        /// </summary>
        /// <returns></returns>
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
