#region Using Directives

using System;
using System.Data;
using System.Linq;

using CommLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using DeviceStandIn;
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using NetworkLayout;
using Utility;

#endregion

/// <summary>
/// Does the host tool's part with the CCT plug-in: initializes its model from the device's
/// properties, writes and reads the temperature on the device stand-in, saves and loads it
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 2 || !int.TryParse(args[0], out var temperature))
        {
            Console.WriteLine("usage: dotnet run --project example -- <temperature> <file> [<device CCT value>...]");
            return 1;
        }

        var file = args[1];
        var deviceValues = args.Skip(2).Select(int.Parse).ToArray();
        int? DeviceValue(int index) => index < deviceValues.Length ? deviceValues[index] : null;

        // 1. The plug-in and its model, initialized from the device's properties
        var plugin = new FeatureCct.FeatureCct();
        var model = (CctViewModel)plugin.GetViewModel(1);
        var properties = new PropertiesCct
        {
            CctMode = DeviceLayerInterface.CctMode.Static,
            CctTotalList = deviceValues.Length,
            CctValue1 = DeviceValue(0),
            CctValue2 = DeviceValue(1),
            CctValue3 = DeviceValue(2),
            CctValue4 = DeviceValue(3),
            CctValue5 = DeviceValue(4),
            CctValue6 = DeviceValue(5),
            CctValue7 = DeviceValue(6),
            CctValue8 = DeviceValue(7),
            CctValue9 = DeviceValue(8),
            CctValue10 = DeviceValue(9)
        };
        plugin.InitializeViewModel(properties, model);
        Console.WriteLine($"Mode: {model.CctModeValue}; CctList: {string.Join(", ", model.CctList)}");

        // 2. The device and the data handler, whose errors are printed
        var device = new ControlGear();
        var handler = plugin.GetDataHandler(model);
        var fileHandler = (IFileDataHandler)handler;
        handler.Script = plugin.GetScript("Cct", device);
        handler.ReadNode = new NetworkNode();
        handler.WriteNode = handler.ReadNode;
        handler.ErrorReported += (message, stackTrace) => Console.WriteLine($"Error: {message}");

        // 3. The temperature to set
        model.CctValue.Value = temperature;
        Console.WriteLine($"Temperature {temperature}: IsValid {model.IsValid}; IsDataValidForSaving {fileHandler.IsDataValidForSaving()}");

        // 4. Write it to the device
        handler.WriteConfiguration();
        var bank = (ushort)ProtocolConstants.GetValue(5);
        var offset = ProtocolConstants.GetValue(6);
        var written = device.Bank(bank).Skip(offset).Take(ProtocolConstants.GetValue(2));
        Console.WriteLine($"Device bank {bank} at {offset}: {string.Join(" ", written.Select(b => b.ToString("X2")))}");

        // 5. Read it back
        handler.ReadConfiguration();
        var read = (CctViewModelData)handler.TempModel;
        Console.WriteLine($"Read: {read.CctValue.Value}; equals the model: {model.EqualsViewModelFromDevice(read, false, true)}");

        // 6. Save the feature data to the file
        var data = fileHandler.GetFeatureData(true);
        if (data == null)
        {
            Console.WriteLine("Saved: nothing");
            return 0;
        }

        var saved = data.ItemData[FeatureSet.Cct.Values].FeatureData;
        saved.WriteXml(file, XmlWriteMode.WriteSchema);
        Console.WriteLine($"Saved to {file}: {data.FeatureId} version {data.FeatureVersion}, {saved.TableName} {saved.Rows[0][0]}");

        // 7. Load it back and apply it to the live model
        var table = new DataTable();
        table.ReadXml(file);
        var loadedData = new FeatureData(plugin.FeatureId, null, 1);
        loadedData.ItemData.Add(table.TableName, new FeatureItemData { ItemName = table.TableName, FeatureData = table });
        var loaded = (CctViewModelData)fileHandler.SetFeatureData(loadedData, true, true);
        Console.WriteLine($"Loaded: {loaded.CctValue.Value}");
        model.Copy(loaded);
        Console.WriteLine($"Model after copy: {model.CctValue.Value}");
        return 0;
    }
}
