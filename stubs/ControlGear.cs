// A plain stand-in for the device: a control gear on the bus holding memory banks of bytes. It is
// not the host's framework and does not model a real gear beyond what the plug-in's script uses.

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

#endregion

namespace DeviceStandIn
{
    /// <summary>
    /// A control gear answering memory bank requests; each bank is locked until unlocked
    /// </summary>
    public class ControlGear : ICommunicationManager
    {
        #region Fields

        private readonly Dictionary<ushort, byte[]> banks = new Dictionary<ushort, byte[]>();

        private readonly HashSet<ushort> unlockedBanks = new HashSet<ushort>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the bytes of a bank, created empty when first asked for
        /// </summary>
        public byte[] Bank(ushort bank)
        {
            if (!banks.TryGetValue(bank, out var bytes))
            {
                bytes = new byte[256];
                banks.Add(bank, bytes);
            }

            return bytes;
        }

        public bool IsLocked(ushort bank)
        {
            return !unlockedBanks.Contains(bank);
        }

        /// <summary>
        /// Replies with the bytes asked for, followed by one check byte (their sum)
        /// </summary>
        public CommunicationMessage ReadMemoryBank(ushort bank, byte offset, byte length, NetworkNode node)
        {
            var bytes = Bank(bank).Skip(offset).Take(length).ToList();
            bytes.Add((byte)bytes.Sum(b => b));
            return new CommunicationMessage { Data = bytes.ToArray() };
        }

        /// <summary>
        /// Writes the bytes when the bank is unlocked; a locked bank ignores the write
        /// </summary>
        public void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node)
        {
            if (!IsLocked(bank))
            {
                Array.Copy(data, 0, Bank(bank), offset, data.Length);
            }
        }

        public void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            unlockedBanks.Add(bank);
        }

        public void LockMemoryBank(ushort bank, NetworkNode node)
        {
            unlockedBanks.Remove(bank);
        }

        #endregion
    }
}
