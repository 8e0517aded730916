// Stands in for the host tool's framework (FeatureGenerics.Scripts): the base of a feature's
// script; in place of the host's queue it runs each action at once.

#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

#endregion

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Reads and writes a feature's values on the device through the communication manager
    /// </summary>
    public abstract class FeatureScript
    {
        #region Fields

        private readonly ICommunicationManager commManager;

        #endregion

        #region Constructor

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the feature name once data was read for it
        /// </summary>
        public event Action<string> FeatureDataReceived;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the table of data received for the given name
        /// </summary>
        public DataTable GetData(string name)
        {
            return FeatureData[name];
        }

        /// <summary>
        /// Gets the memory banks that the script uses
        /// </summary>
        public virtual List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>();
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The received data by name
        /// </summary>
        protected Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        /// <summary>
        /// Runs the action at once and, after a read, raises FeatureDataReceived for the feature
        /// </summary>
        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            action();

            if (status == ReadWriteStatus.Read)
            {
                FeatureDataReceived?.Invoke(featureName);
            }
        }

        /// <summary>
        /// Reads bytes of a memory bank and hands the reply to the callback
        /// </summary>
        protected void ReadMemoryBank(ushort bank, byte offset, byte length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(commManager.ReadMemoryBank(bank, offset, length, node));
        }

        protected void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node)
        {
            commManager.WriteMemoryBank(bank, offset, data, node);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            commManager.UnlockMemoryBank(bank, node);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            commManager.LockMemoryBank(bank, node);
        }

        #endregion
    }
}
