namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum representing the possible genders for AdRequest.Builder.SetGender().
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so it is the default value 0.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
