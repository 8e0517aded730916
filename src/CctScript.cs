#region Using Directives

using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;


#endregion

/// <summary>
/// Base script which contains base serial command method definitions
/// </summary>
internal abstract class CctScript : FeatureScript
{
    #region Abstract Methods

    /// <summary>
    /// Creates and queues the read message for sending
    /// </summary>
    /// <param name="node">
    /// Node for which the message should be created
    /// </param>
    protected abstract void OnCctValueRead(NetworkLayout.NetworkNode node);

    /// <summary>
    /// Creates and queues the write message for sending
    /// </summary>
    /// <param name="value">
    /// Configuration value to write
    /// </param>
    /// <param name="node">
    /// Node for which the message should be created
    /// </param>
    protected abstract void OnCctValueWrite(int value, NetworkLayout.NetworkNode node);

    /// <summary>
    /// Processes and extracts the corresponding values for the received message
    /// </summary>
    /// <param name="message">Received message to process</param>
    protected abstract void ProcessMessage(CommunicationMessage message);
    #endregion Abstract Methods

    #region Constructor

    /// <summary>
    /// Constructor for the script class
    /// </summary>
    /// <param name="commManager">
    /// Manager to use for communication
    /// </param>
    protected CctScript(ICommunicationManager commManager)
        :
        base(commManager)
    {
        // Add the temperature data table to the FeatureData dictionary
        var featureData = new DataTable(FeatureSet.Cct.Values);

        // One int column named like the table, matching the layout that CctDataHandler reads and
        // writes.
        featureData.Columns.Add(FeatureSet.Cct.Values, typeof(int));

        // The data is registered under the Values key, which is the same key that GetData and
        // HandleFeatureDataReceived look up.
        FeatureData.Add(FeatureSet.Cct.Values, featureData);

    }
    #endregion

    #region Internal Methods

    /// <summary>
    /// Executes all steps necessary to read from the device
    /// </summary>
    /// <param name="node">Node for which the reading should be performed</param>
    internal void QueueReadNode(NetworkNode node)
    {
        // Clear any existing data that is stored in the data table
        FeatureData[FeatureSet.Cct.Values].Clear();

        // The table is cleared before queuing, so any row that is later read belongs to this
        // request only.
        QueueAction(() =>
        {
            OnCctValueRead(node);
        }, FeatureSet.Cct.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Executes all steps necessary to write to the device
    /// </summary>
    /// <param name="cctValue">temperature value to write</param>
    /// <param name="node">Node for which the writing should be performed</param>
    internal void QueueCctValue(int cctValue, NetworkNode node)
    {
        // The limits match the view model's Min 0 and Max 6000, so the script rejects the same
        // values the model marks as invalid.
        if (cctValue < 0 || cctValue > 6000)
        {
            // The message shows only the lower bound, as kelvin together with its converted
            // Celsius value formatted to one decimal place.
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "Temperature",
                    $"0({MathHelper.ConvertKelvinToCelsius(0).ToString("f1")}°C)"));
        }

        // Clear any existing data that is stored in the data table
        FeatureData[FeatureSet.Cct.Values].Clear();

        QueueAction(() =>
        {
            OnCctValueWrite(cctValue, node);
        }, FeatureSet.Cct.Values, ReadWriteStatus.Write, node);

    }
    #endregion Internal Methods

    #region Protected Methods

    /// <summary>
    /// Inserts the temperature value into the feature data table
    /// </summary>
    /// <param name="cctValue">Temperature value to insert</param>
    protected void AddCctRow(int cctValue)
    {
        // Each call adds a row; only row 0 is read, so implementers should add exactly one row per
        // response.
        FeatureData[FeatureSet.Cct.Values].Rows.Add(cctValue);
    }
    #endregion Protected Methods
}
