// Stands in for the host tool's framework (DeviceLayerInterface): the properties that a device
// reports, and a settable set of them as the host hands them in.

namespace DeviceLayerInterface
{
    /// <summary>
    /// Mode of CCT as the device reports it
    /// </summary>
    public enum CctMode
    {
        Static,
        TimeDependency
    }

    /// <summary>
    /// Properties that a device reports
    /// </summary>
    public interface IDeviceProperties
    {
    }
}

namespace DeviceLayerInterface.FeatureProperties
{
    /// <summary>
    /// The CCT properties that a device reports
    /// </summary>
    public interface IPropertiesCct : IDeviceProperties
    {
        CctMode? CctMode { get; }
        int? CctTotalList { get; }
        int? CctValue1 { get; }
        int? CctValue2 { get; }
        int? CctValue3 { get; }
        int? CctValue4 { get; }
        int? CctValue5 { get; }
        int? CctValue6 { get; }
        int? CctValue7 { get; }
        int? CctValue8 { get; }
        int? CctValue9 { get; }
        int? CctValue10 { get; }
    }

    /// <summary>
    /// The CCT properties of a device, set by whoever reads them
    /// </summary>
    public class PropertiesCct : IPropertiesCct
    {
        public CctMode? CctMode { get; set; }
        public int? CctTotalList { get; set; }
        public int? CctValue1 { get; set; }
        public int? CctValue2 { get; set; }
        public int? CctValue3 { get; set; }
        public int? CctValue4 { get; set; }
        public int? CctValue5 { get; set; }
        public int? CctValue6 { get; set; }
        public int? CctValue7 { get; set; }
        public int? CctValue8 { get; set; }
        public int? CctValue9 { get; set; }
        public int? CctValue10 { get; set; }
    }
}
