#region Using Directives

using System.Diagnostics;
using System.Data;

using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

using Utility;

#endregion

/// <summary>
/// Contains specific implementation of data-handler methods for CCT feature
/// </summary>
internal class CctDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor

    /// <summary>
    /// The view model is passed straight to the base together with the CCT feature set, so the
    /// typed Model and TempModel casts below depend on it being a CctViewModelData.
    /// </summary>
    public CctDataHandler(CctViewModel viewModel)
        : base(viewModel, FeatureSet.Cct)
    { }
    #endregion

    #region Private Properties

    /// <summary>
    /// Gets the CCT ViewModel that is the current model for the feature
    /// </summary>
    private CctViewModelData CctModel => (CctViewModelData)base.Model;

    /// <summary>
    /// Gets the CCT ViewModel that is the temporary model for the feature
    /// </summary>
    private CctViewModelData TempCctModel => (CctViewModelData)base.TempModel;
    #endregion

    #region Public Methods

    /// <summary>
    /// Method to validate ViewModel data of feature
    /// </summary>
    /// <returns>Whether the ViewModel data is valid</returns>
    public bool IsDataValidForSaving()
    {
        // Saving is allowed only when the whole model passes validation, and that includes the 0
        // to 6000 limit on the temperature.
        return Model.IsValid;
    }

    /// <summary>
    /// Gets the feature data from the ViewModel based on 
    /// the preference of whether to save or not to save (allowSaving parameter)
    /// </summary>
    /// <param name="allowSaving">Whether saving is allowed</param>
    /// <returns>Feature data created from the ViewModel</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Invalid data is reported through the error handler and produces no feature data, so
        // callers have to handle a null result.
        if (!Model.IsValid)
        {
            string errorMessage = FeatureGenericStrings.DataHandler_Error_WhileSavingInvalidData;
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // When saving is not allowed, the result still carries the feature id, extension and
        // version but has no item data.
        if (!allowSaving)
        {
            return featureData;
        }

        // The table name, the column name and the item key are all the same Values name, so
        // SetFeatureData and the script can find the value again by that one key.
        var cctDataTable = new DataTable(FeatureSet.Cct.Values);

        cctDataTable.Columns.Add(FeatureSet.Cct.Values, typeof(int));

        // Exactly one row is written, holding a single int column, and the loader reads only row
        // 0.
        cctDataTable.Rows.Add(CctModel.CctValue.Value);

        var cctItemData = new FeatureItemData
        {
            ItemName = FeatureSet.Cct.Values,
            FeatureData = cctDataTable
        };

        featureData.ItemData.Add(cctItemData.ItemName, cctItemData);
        return featureData;
    }

    /// <summary>
    /// Gets a new ViewModel based on the feature data passed in
    /// </summary>
    /// <param name="data">Feature data to use to initialize ViewModel</param>
    /// <param name="allowLoadingEnabled">Whether to allow loading of the "enable" state of the feature</param>
    /// <param name="allowLoadingConfiguration">Whether to allow loading of the current configuration of the feature</param>
    /// <returns>ViewModel created with key values taken from the feature data passed in</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Data without the Values item is reported and gives null, so the current model is left as
        // it is.
        if (!data.ItemData.ContainsKey(FeatureSet.Cct.Values))
        {
            string errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }
        // The change is made on a clone, so the live model only changes if the caller applies the
        // result.
        var newCctModel = (CctViewModelData)Model.Clone();

        if (allowLoadingConfiguration)
        {
            var cctItem = data.ItemData[FeatureSet.Cct.Values];
            // This assumes at least one row whose column is boxed as an int; an empty table or any
            // other type throws here.
            newCctModel.CctValue.Value = (int)cctItem.FeatureData.Rows[0][FeatureSet.Cct.Values];

        }

        // The model is validated even when loading the configuration is not allowed, so the
        // returned model's validity always reflects its current values.
        newCctModel.Validate();

        return newCctModel;
    }
    #endregion

    #region Overrides

    /// <summary>
    /// Reads the temperature configuration
    /// </summary>
    public override void ReadConfiguration()
    {
        var script = (CctScript)Script;

        // Only the read is queued here; the value comes back later through
        // HandleFeatureDataReceived.
        ExecuteReadWriteFunction(() => { script.QueueReadNode(this.ReadNode); }, FeatureSet.Cct.Values);
    }

    /// <summary>
    /// Writes the temperature configuration
    /// </summary>
    public override void WriteConfiguration()
    {
        var script = (CctScript)Script;

        ExecuteReadWriteFunction(() =>
        {
            // The write takes the value from the live model, not the temporary one; a value
            // outside 0 to 6000 throws from the script.
            script.QueueCctValue(CctModel.CctValue.Value, WriteNode);
        }, FeatureSet.Cct.Values);
    }

    /// <summary>
    /// Handle received feature data
    /// </summary>
    /// <param name="featureName">Name of feature for which data was received</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Process only the relevant features - in the case of Temperature, only the Temperature configuration response
        if (featureName != FeatureSet.Cct.Values)
        {
            return;
        }

        // Received values go into the temporary model, leaving the live model untouched until it
        // is compared or copied.
        var data = Script.GetData(featureName);

        // Field<int> throws if the row holds null, and an empty table throws on Rows[0].
        TempCctModel.CctValue.Value = data.Rows[0].Field<int>(FeatureSet.Cct.Values);

    }
    #endregion
}
