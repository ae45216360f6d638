using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the valid gender ad targeting values.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
