namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an ad request's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
