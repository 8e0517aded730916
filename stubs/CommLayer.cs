// Stands in for the host tool's framework (CommLayer and CommLayerInterface): the requests on the
// bus that the plug-in's script makes, written for this plug-in from its callers.

#region Using Directives

using CommLayerInterface;
using NetworkLayout;

#endregion

namespace CommLayer
{
    /// <summary>
    /// Sends the memory bank requests to a node on the bus
    /// </summary>
    public interface ICommunicationManager
    {
        /// <summary>
        /// Reads length bytes from offset on; the reply holds them followed by a check byte
        /// </summary>
        CommunicationMessage ReadMemoryBank(ushort bank, byte offset, byte length, NetworkNode node);

        void WriteMemoryBank(ushort bank, byte offset, byte[] data, NetworkNode node);

        void UnlockMemoryBank(ushort bank, NetworkNode node);

        void LockMemoryBank(ushort bank, NetworkNode node);
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// A message on the bus
    /// </summary>
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// The host's table of protocol constants; in the replacement each index stands for itself
    /// </summary>
    public static class ProtocolConstants
    {
        public static int GetValue(int index)
        {
            return index;
        }
    }
}
