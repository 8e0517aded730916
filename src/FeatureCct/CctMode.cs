namespace FeatureCct
{
    /// <summary>
    /// Mode in which the CCT feature works
    /// </summary>
    public enum CctMode
    {
        /// <summary>
        /// A static colour temperature
        /// </summary>
        Static,

        /// <summary>
        /// A colour temperature that changes with the time of day
        /// </summary>
        TimeDependency
    }
}
