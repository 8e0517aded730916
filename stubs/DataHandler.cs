// Stands in for the host tool's framework (FeatureGenerics.DataHandler): the data handler's base
// and the saving interface, written for this plug-in from its callers.

#region Using Directives

using System;

using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

#endregion

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Moves a feature's values between the view model and saved feature data
    /// </summary>
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureData GetFeatureData(bool allowSaving);

        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }

    /// <summary>
    /// Base of a feature's data handler, which moves values between the device and the view model
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        #region Fields

        private FeatureScript script;

        #endregion

        #region Constructor

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, IFeatures featureSet)
        {
            Model = viewModel;
            TempModel = (FeatureViewModel)viewModel?.Clone();
            FeatureId = featureSet.FeatureId;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with a message and its stack trace, if any, when an error is reported
        /// </summary>
        public event Action<string, string> ErrorReported;

        #endregion

        #region Public Properties

        /// <summary>
        /// The live model
        /// </summary>
        public FeatureViewModel Model { get; }

        /// <summary>
        /// A clone of the model, where values read from the device land
        /// </summary>
        public FeatureViewModel TempModel { get; }

        public string FeatureId { get; }

        /// <summary>
        /// The feature's script, set by the host; its received data goes to HandleFeatureDataReceived
        /// </summary>
        public FeatureScript Script
        {
            get
            {
                return script;
            }
            set
            {
                script = value;
                script.FeatureDataReceived += HandleFeatureDataReceived;
            }
        }

        public NetworkNode ReadNode { get; set; }

        public NetworkNode WriteNode { get; set; }

        #endregion

        #region Public Methods

        public abstract void ReadConfiguration();

        public abstract void WriteConfiguration();

        public abstract void HandleFeatureDataReceived(string featureName);

        #endregion

        #region Protected Methods

        protected void InvokeErrorMessage(string message, string stackTrace)
        {
            ErrorReported?.Invoke(message, stackTrace);
        }

        /// <summary>
        /// Runs a read or write and reports any exception it throws
        /// </summary>
        protected void ExecuteReadWriteFunction(Action action, string featureName)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                InvokeErrorMessage(exception.Message, exception.StackTrace);
            }
        }

        #endregion
    }
}
