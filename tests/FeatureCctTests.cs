/*
 * Tests the CCT view model, its initialization from device properties, and saving and loading
 * through IFileDataHandler, all without a device. NewModel builds a version-2 model holding a
 * temperature. NewHandler wraps a model in a data handler whose reported errors collect in a list.
 * OtherViewModel and OtherProperties supply a model and properties of the wrong kind for the
 * rejection cases.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

#endregion

/// <summary>
/// The plug-in's view model, initialization and saved data, joined as the host joins them
/// </summary>
public class FeatureCctTests
{
    #region Helpers

    private readonly FeatureCct.FeatureCct plugin = new FeatureCct.FeatureCct();

    private readonly List<string> errors = new List<string>();

    private CctViewModel NewModel(int value = 3000)
    {
        // Version 2 is what GetFeatureDataSavesTheValueOnlyWhenAllowed expects back as
        // FeatureVersion.
        var model = (CctViewModel)plugin.GetViewModel(2);
        model.CctValue.Value = value;
        return model;
    }

    private IFileDataHandler NewHandler(CctViewModel model)
    {
        var handler = plugin.GetDataHandler(model);
        handler.ErrorReported += (message, stackTrace) => errors.Add(message);
        return (IFileDataHandler)handler;
    }

    /// <summary>
    /// A model of another feature
    /// </summary>
    private sealed class OtherViewModel : FeatureViewModel
    {
        /// <summary>
        /// It has no parameters and never equals another model, so it serves only to reach the
        /// plug-in's type checks.
        /// </summary>
        public OtherViewModel() : base("Other", "Other", 1, null)
        {
            InitializeParameterDictionary();
        }

        public override void InitializeParameterDictionary() => Parameters = new Dictionary<string, Parameter>();

        public override object Clone() => new OtherViewModel();

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) => false;
    }

    /// <summary>
    /// Properties of a device without CCT
    /// </summary>
    private sealed class OtherProperties : IDeviceProperties
    {
    }

    #endregion

    #region View Model

    [Fact]
    public void GetViewModelGivesCctTemperatureInKelvinLimitedTo0To6000()
    {
        var model = (CctViewModel)plugin.GetViewModel(2);

        Assert.Equal(FeatureSet.Cct.FeatureId, model.FeatureId);
        Assert.Equal(FeatureSet.Cct.ShortName, model.ReadableName);
        // The temperature sits in Parameters under the key Temperatures as the same instance, so
        // the base Copy, Validate and EqualsWithParams all see it.
        Assert.Same(model.CctValue, model.Parameters["Temperatures"]);
        Assert.Equal(FeatureGenericStrings.ViewModel_Kelvin, model.CctValue.Unit);
        Assert.True(model.IsValid);

        // The limits are inclusive, 0 to 6000: 6001 and -1 are invalid and 6000 is valid. IsValid
        // follows each set with no explicit Validate call.
        model.CctValue.Value = 6001;
        Assert.False(model.IsValid);
        model.CctValue.Value = 6000;
        Assert.True(model.IsValid);
        model.CctValue.Value = -1;
        Assert.False(model.IsValid);
    }

    [Fact]
    public void CopyTakesTheValueModeAndListAndRaisesViewModelChanged()
    {
        var model = NewModel();
        var changes = 0;
        model.ViewModelChanged += (sender, changed) => changes++;
        var source = NewModel(2700);
        source.CctModeValue = FeatureCct.CctMode.TimeDependency;
        source.CctList.Add(2700);

        // Copy must take the mode and the list as well as the parameter, copy the list rather than
        // share it, and raise ViewModelChanged. A model of another type throws ArgumentException.
        model.Copy(source);

        Assert.Equal(2700, model.CctValue.Value);
        Assert.Equal(FeatureCct.CctMode.TimeDependency, model.CctModeValue);
        Assert.Equal(new[] { 2700 }, model.CctList);
        Assert.NotSame(source.CctList, model.CctList);
        Assert.True(changes > 0);
        Assert.Throws<ArgumentException>(() => model.Copy(new OtherViewModel()));
    }

    [Fact]
    public void EqualsViewModelFromDeviceComparesTheValue()
    {
        var model = NewModel(3000);

        Assert.True(model.EqualsViewModelFromDevice(NewModel(3000), false, true));
        // Only the value decides equality here, and a model of another type is never equal.
        Assert.False(model.EqualsViewModelFromDevice(NewModel(3100), false, true));
        Assert.False(model.EqualsViewModelFromDevice(new OtherViewModel(), false, true));
    }

    #endregion

    #region Initialization From Device Properties

    [Fact]
    public void StaticModeFillsCctListFromTheFirstSlotsSkippingNull()
    {
        var model = NewModel();
        var properties = new PropertiesCct
        {
            CctMode = DeviceLayerInterface.CctMode.Static,
            CctTotalList = 3,
            CctValue1 = 2700,
            CctValue3 = 4000,
            CctValue4 = 5000
        };

        // CctTotalList 3 reads slots 1 to 3 only. Slot 2 is null and skipped, and slot 4 lies past
        // the total, so the list is 2700, 4000.
        plugin.InitializeViewModel(properties, model);

        Assert.Equal(FeatureCct.CctMode.Static, model.CctModeValue);
        Assert.Equal(new[] { 2700, 4000 }, model.CctList);
    }

    [Fact]
    public void TimeDependencyModeFillsNothing()
    {
        var model = NewModel();

        // In time-dependency mode the slots are not read, even when a total and a value are given.
        plugin.InitializeViewModel(
            new PropertiesCct { CctMode = DeviceLayerInterface.CctMode.TimeDependency, CctTotalList = 1, CctValue1 = 2700 },
            model);

        Assert.Equal(FeatureCct.CctMode.TimeDependency, model.CctModeValue);
        Assert.Empty(model.CctList);
    }

    [Fact]
    public void InitializationRejectsBadModelsAndIgnoresOtherProperties()
    {
        var model = NewModel();
        model.CctModeValue = FeatureCct.CctMode.TimeDependency;

        // Properties that are not CCT properties leave the model as it was. A null model throws
        // ArgumentException, and a model of another type throws InvalidCastException.
        plugin.InitializeViewModel(new OtherProperties(), model);

        Assert.Equal(FeatureCct.CctMode.TimeDependency, model.CctModeValue);
        Assert.Empty(model.CctList);
        Assert.Throws<ArgumentException>(() => plugin.InitializeViewModel(new PropertiesCct(), null));
        Assert.Throws<InvalidCastException>(() => plugin.InitializeViewModel(new PropertiesCct(), new OtherViewModel()));
    }

    #endregion

    #region Saving And Loading

    [Fact]
    public void GetFeatureDataSavesTheValueOnlyWhenAllowed()
    {
        var handler = NewHandler(NewModel(3500));

        Assert.True(handler.IsDataValidForSaving());
        var data = handler.GetFeatureData(true);
        Assert.Equal(FeatureSet.Cct.FeatureId, data.FeatureId);
        Assert.Equal(2, data.FeatureVersion);
        // The saved table sits under the item name CctValues and holds the value in its first row,
        // in a column of the same name.
        Assert.Equal(3500, data.ItemData[FeatureSet.Cct.Values].FeatureData.Rows[0][FeatureSet.Cct.Values]);
        // With saving not allowed, the data is still returned, only without items.
        Assert.Empty(handler.GetFeatureData(false).ItemData);
    }

    [Fact]
    public void InvalidModelIsNotSavedAndReportsTheError()
    {
        // 7000 is past the 6000 limit, so saving yields null and reports exactly one error.
        var handler = NewHandler(NewModel(7000));

        Assert.False(handler.IsDataValidForSaving());
        Assert.Null(handler.GetFeatureData(true));
        Assert.Equal(new[] { FeatureGenericStrings.DataHandler_Error_WhileSavingInvalidData }, errors);
    }

    [Fact]
    public void SetFeatureDataGivesANewValidatedModelWithTheSavedValue()
    {
        var model = NewModel(3500);
        var handler = NewHandler(model);
        var data = handler.GetFeatureData(true);
        // Changing the live model after saving shows that SetFeatureData loads into a new model
        // rather than the live one.
        model.CctValue.Value = 7000;

        // The loaded model is a fresh CctViewModel with an empty list, the saved 3500 and IsValid
        // true, while the live model keeps 7000.
        var loaded = (CctViewModelData)handler.SetFeatureData(data, false, true);

        Assert.NotSame(model, loaded);
        Assert.IsType<CctViewModel>(loaded);
        Assert.Empty(loaded.CctList);
        Assert.Equal(3500, loaded.CctValue.Value);
        Assert.True(loaded.IsValid);
        Assert.Equal(7000, model.CctValue.Value);

        // With allowLoadingConfiguration false, the saved value is not taken, and the returned
        // model carries the live model's 7000.
        var notLoaded = (CctViewModelData)handler.SetFeatureData(data, false, false);
        Assert.Equal(7000, notLoaded.CctValue.Value);
    }

    [Fact]
    public void SetFeatureDataWithoutTheValuesItemReportsTheError()
    {
        var handler = NewHandler(NewModel());

        // Data without the CctValues item gives null and one error naming the feature id.
        Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.Cct.FeatureId, null, 2), false, true));
        Assert.Equal(new[] { string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureSet.Cct.FeatureId) }, errors);
    }

    #endregion
}
