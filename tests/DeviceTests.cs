/*
 * Drives the plug-in's script against a ControlGear device. The constructor wires a view model,
 * its data handler, the script, one node for reads and writes, and a list of reported errors. Each
 * test then checks the bank bytes, TempModel and the errors. xUnit builds a new instance per test,
 * so the banks start zeroed and the list starts empty.
 */
#region Using Directives

using System.Collections.Generic;

using CommLayerInterface;
using DeviceStandIn;
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using NetworkLayout;
using Utility;
using Xunit;

#endregion

/// <summary>
/// Reading and writing the temperature on the device through the plug-in's script
/// </summary>
public class DeviceTests
{
    #region Helpers

    /// <summary>
    /// GetValue returns its index, so the value sits in bank 5 from offset 6 and, per Stored, takes
    /// two bytes.
    /// </summary>
    private static readonly ushort BankNumber = (ushort)ProtocolConstants.GetValue(5);

    private static readonly int Offset = ProtocolConstants.GetValue(6);

    private readonly FeatureCct.FeatureCct plugin = new FeatureCct.FeatureCct();

    private readonly ControlGear device = new ControlGear();

    private readonly CctViewModel model;

    private readonly FeatureDataHandlerBase handler;

    private readonly List<string> errors = new List<string>();

    public DeviceTests()
    {
        model = (CctViewModel)plugin.GetViewModel(1);
        handler = plugin.GetDataHandler(model);
        // The Script setter subscribes the handler to FeatureDataReceived, so it must be set
        // before ReadConfiguration for read data to reach TempModel.
        handler.Script = plugin.GetScript("Cct", device);
        handler.ReadNode = new NetworkNode();
        handler.WriteNode = handler.ReadNode;
        handler.ErrorReported += (message, stackTrace) => errors.Add(message);
    }

    private byte[] Stored => device.Bank(BankNumber)[Offset..(Offset + ProtocolConstants.GetValue(2))];

    #endregion

    #region Tests

    [Fact]
    public void ReadConfigurationPutsTheDeviceValueInTempModel()
    {
        model.CctValue.Value = 2000;
        // 0x0B, 0xB8 read high byte first gives 0x0BB8 = 3000, which must land in TempModel while
        // the live model keeps 2000.
        device.Bank(BankNumber)[Offset] = 0x0B;
        device.Bank(BankNumber)[Offset + 1] = 0xB8;

        handler.ReadConfiguration();

        Assert.Equal(3000, ((CctViewModelData)handler.TempModel).CctValue.Value);
        Assert.Equal(2000, model.CctValue.Value);
        Assert.Empty(errors);
    }

    [Fact]
    public void WriteConfigurationStoresTheValueBigEndianAndLocksTheBank()
    {
        // 4500 = 0x1194, stored high byte first. ControlGear ignores writes to a locked bank, so
        // the bytes appear only if the script unlocks it, and IsLocked afterwards shows it locks
        // it again.
        model.CctValue.Value = 4500;

        handler.WriteConfiguration();

        Assert.Equal(new byte[] { 0x11, 0x94 }, Stored);
        Assert.True(device.IsLocked(BankNumber));

        model.CctValue.Value = 6000;
        handler.WriteConfiguration();
        handler.ReadConfiguration();
        Assert.True(model.EqualsViewModelFromDevice(handler.TempModel, false, true));
    }

    [Fact]
    public void WriteConfigurationOutOfRangeReportsTheErrorAndLeavesTheDevice()
    {
        // This is one above the 6000 limit, so the bank keeps its zeros and exactly one error
        // names the lowest value, 0, with its Celsius equivalent.
        model.CctValue.Value = 6001;

        handler.WriteConfiguration();

        Assert.Equal(new byte[2], Stored);
        var error = Assert.Single(errors);
        Assert.Equal(
            string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Temperature", $"0({MathHelper.ConvertKelvinToCelsius(0):f1}°C)"),
            error);
    }

    [Fact]
    public void GetScriptGivesTheMemoryBankScriptForCctOnly()
    {
        Assert.Equal(new[] { BankNumber }, plugin.GetScript("Cct", device).UsedMemoryBanks());
        // The script id is matched case-sensitively, and an unknown id gives null.
        Assert.Null(plugin.GetScript("cct", device));
    }

    #endregion
}
