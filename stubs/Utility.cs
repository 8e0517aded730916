// Stands in for the host tool's framework (Utility and NetworkLayout): the feature set, helpers
// and the bus node, written for this plug-in from its callers.

#region Using Directives

using FeatureGenerics.Interfaces;

#endregion

namespace Utility
{
    /// <summary>
    /// A feature's identity and the names of its data
    /// </summary>
    public class FeatureSet : IFeatures
    {
        /// <summary>
        /// The CCT feature
        /// </summary>
        public static FeatureSet Cct { get; } = new FeatureSet("CCT", "CCT", "CctValues");

        private FeatureSet(string featureId, string shortName, string values)
        {
            FeatureId = featureId;
            ShortName = shortName;
            Values = values;
        }

        public string FeatureId { get; }

        public string ShortName { get; }

        /// <summary>
        /// Name of the feature's values in its data
        /// </summary>
        public string Values { get; }
    }

    public static class MathHelper
    {
        public static double ConvertKelvinToCelsius(double kelvin)
        {
            return kelvin - 273.15;
        }
    }

    public enum ReadWriteStatus
    {
        Read,
        Write
    }
}

namespace NetworkLayout
{
    /// <summary>
    /// A node on the bus
    /// </summary>
    public class NetworkNode
    {
    }
}
