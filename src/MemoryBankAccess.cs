using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

/// <summary>
/// Reads and writes one 16-bit value in a single memory bank through the base class's read, unlock,
/// write and lock helpers.
/// </summary>
class MemoryBankAccess : CctScript
{
    public MemoryBankAccess(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Reports the same bank id, from constant 5, that the read and write paths use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        var memoryBanks = new List<ushort>
        {
            (ushort) ProtocolConstants.GetValue(5),
        };

        return memoryBanks;
    }

    protected override void OnCctValueRead(NetworkNode node)
    {
        // The reply comes back through ProcessMessage, passed here as the callback.
        ReadMemoryBank((ushort)ProtocolConstants.GetValue(5),
                       (byte)ProtocolConstants.GetValue(6),
                       (byte)ProtocolConstants.GetValue(2),
                       ProcessMessage,
                       node);
    }

    protected override void OnCctValueWrite(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws for values outside 0..65535; reversing on little-endian hosts
        // sends the high byte first, e.g. 2700 = 0x0A8C becomes 0x0A, 0x8C.
        var cctBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(cctBytes);
        // The write is bracketed by unlock and lock calls on the same bank.
        UnlockMemoryBank((ushort) ProtocolConstants.GetValue(5), node);
        WriteMemoryBank((ushort) ProtocolConstants.GetValue(5),
                        (byte)ProtocolConstants.GetValue(6),
                        cctBytes, node);
        LockMemoryBank((ushort) ProtocolConstants.GetValue(5), node);
    }

    protected override void ProcessMessage(CommunicationMessage message)
    {
        var data = message.Data;
        // Reverses message.Data in place, so the offset from constant 1 indexes the reversed
        // array.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);
        var cctValue = BitConverter.ToUInt16(data, ProtocolConstants.GetValue(1));

        AddCctRow(cctValue);
    }
}
