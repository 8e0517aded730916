// Stands in for the host tool's framework (FeatureGenerics and FeatureGenerics.Interfaces):
// strings, saved feature data and the plug-in interfaces, written for this plug-in from its callers.

#region Using Directives

using System.Collections.Generic;
using System.Data;

using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

#endregion

namespace FeatureGenerics
{
    /// <summary>
    /// Texts that the host shows; plain English written for the replacement
    /// </summary>
    public static class FeatureGenericStrings
    {
        public static string ViewModel_Kelvin => "K";

        public static string DataHandler_Error_WhileSavingInvalidData => "The feature data is not valid and was not saved.";

        /// <summary>{0}: the feature id</summary>
        public static string DataHandler_Error_WhileLoadingFeatureValues => "The values of feature {0} could not be loaded.";

        public static string Validator_ViewModelIsNull => "The view model is null.";

        /// <summary>{0}: the feature id</summary>
        public static string Validator_ViewModelTypeIncorrect => "The view model of feature {0} is not of the expected type.";

        /// <summary>{0}: the value's name, {1}: the lowest value allowed</summary>
        public static string Script_FeatureValueNotWithinRange => "{0} is not within range; the lowest value allowed is {1}.";
    }

    /// <summary>
    /// A feature's saved data
    /// </summary>
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
        }

        public string FeatureId { get; }

        public int? FeatureIdExtension { get; }

        public int FeatureVersion { get; }

        /// <summary>
        /// The saved items by item name
        /// </summary>
        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    /// <summary>
    /// One named table of a feature's saved data
    /// </summary>
    public class FeatureItemData
    {
        public string ItemName { get; set; }

        public DataTable FeatureData { get; set; }
    }
}

namespace FeatureGenerics.Interfaces
{
    /// <summary>
    /// What the host takes from a feature plug-in
    /// </summary>
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);

        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null);

        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);

        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null);
    }

    /// <summary>
    /// A feature set as the data handler sees it
    /// </summary>
    public interface IFeatures
    {
        string FeatureId { get; }
    }

    /// <summary>
    /// The user's privileges, handed to a data handler
    /// </summary>
    public class PrivilegesData
    {
    }
}
