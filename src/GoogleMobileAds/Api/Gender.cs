namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The numeric values are part of the enum's contract. Do not renumber them.
        /// </summary>
        Unknown = 0,

        Male = 1,

        Female = 2,
    }
}
