#region Using Directives

using CommLayer;
using FeatureGenerics.Interfaces;

using Utility;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

#endregion

namespace FeatureCct
{
    /// <summary>
    /// Plugin class which provides interfaces to get important parameters
    /// such as featureId, featureset, and the associated objects
    /// </summary>
    public class FeatureCct : IFeaturePlugin
    {
        #region IFeaturePlugin Implementation

        /// <summary>
        /// Gets the feature Id of the specified plugin feature
        /// </summary>
        public string FeatureId => FeatureSet.Cct.FeatureId;

        /// <summary>
        /// Gets an instance of the feature script
        /// </summary>
        /// <param name="scriptId"> A script name identifier to uniquely
        /// identify the script in case there are more than one per feature</param>
        /// <param name="commManager">Communication manager to inject into the
        ///                           script constructor for use by the script</param>
        /// <param name="specialParametersObject">Plugin specific parameters object to possibly use. If not, pass null</param>
        /// <returns>Instance of the feature script corresponding to this plugin</returns>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // The match is exact and case sensitive; every other script id returns null.
            if (scriptId == "Cct")
            {
                return new MemoryBankAccess(commManager);
            }

            return null;
        }

        /// <summary>
        /// Gets an instance of the feature ViewModel
        /// </summary>
        /// <param name="featureVersion">Feature Version to be set</param>
        /// <param name="featureId">Feature Id to be set -- It is recommended that this be taken from the
        ///                          corresponding featureset object</param>
        /// <param name="readableName">Feature readable name that is to be displayed in the UI</param>
        /// <param name="specialParametersObject">Plugin specific parameters object. Pass null if not needed</param>
        /// <returns>Instance of the feature ViewModel corresponding to this plugin</returns>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            // The featureId, readableName and specialParametersObject arguments are ignored; the
            // id and short name always come from FeatureSet.Cct.
            return new CctViewModel(FeatureSet.Cct.FeatureId, FeatureSet.Cct.ShortName, featureVersion);
        }

        /// <summary>
        /// Initializes an instance of the ViewModel
        /// </summary>
        /// <param name="properties">Device Properties object corresponding to the device</param>
        /// <param name="viewModel">Feature ViewModel to initialize</param>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The read node is not used; the model is filled only from the device properties.
            CctPropertiesMapper.InitializeCctViewModel(properties, viewModel);
        }

        /// <summary>
        /// Gets an instance of the data handler
        /// </summary>
        /// <param name="viewModel">ViewModel to use for operations</param>
        /// <param name="privilegesData">Privilege data parameter to pass to the data handler
        ///                              constructor. Pass null if not needed</param>
        /// <returns>Data handler instance</returns>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // A view model that is not a CctViewModel turns into null here, and the data handler's
            // typed model casts then depend on the base's handling of a null model.
            return new CctDataHandler(viewModel as CctViewModel);
        }
        #endregion
    }
}
