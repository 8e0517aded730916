/*
 * Fills a CCT view model from device properties. The public entry point checks that the model is
 * non-null and is a CctViewModel, then hands the properties, cast to IPropertiesCct, to a private
 * overload. That overload maps the device mode to the feature mode. In static mode it copies the
 * reported number of the ten optional CCT values into the model's list, then validates the model.
 */
#region Using Directives

using System;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureCct;
using FeatureGenerics;

using FeatureGenerics.ViewModel;


using Utility;

#endregion

/// <summary>
/// Contains specific implementation of the CCT ViewModel initialization from device properties
/// </summary>
internal static class CctPropertiesMapper
{
    #region Public Methods

    /// <summary>
    /// Initializes the ViewModel using device properties
    /// </summary>
    /// <param name="properties">Properties to use for initialization</param>
    /// <param name="model">ViewModel to initialize</param>
    public static void InitializeCctViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var cctModel = model as CctViewModel;

        if (cctModel == null)
        {
            throw new InvalidCastException(
                string.Format(
                    FeatureGenericStrings.Validator_ViewModelTypeIncorrect,
                    model.FeatureId));
        }

        // If the properties do not implement IPropertiesCct, the cast gives null and the overload
        // returns without changing or validating the model.
        InitializeCctViewModel(properties as IPropertiesCct, cctModel);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Converts the feature property to corresponding viewmodel property
    /// </summary>
    /// <param name="cctMode">Cct WorkMode to convert</param>
    /// <returns>Cct mode corresponding to the device property</returns>
    private static FeatureCct.CctMode GetRelevantCctMode(DeviceLayerInterface.CctMode cctMode)
    {
        if (cctMode == DeviceLayerInterface.CctMode.Static)
        {
            return FeatureCct.CctMode.Static;
        }

        if (cctMode == DeviceLayerInterface.CctMode.TimeDependency)
        {
            return FeatureCct.CctMode.TimeDependency;
        }

        // Only Static and TimeDependency map; any other device mode ends initialization with this
        // exception.
        throw new ArgumentException(@"'cctMode' is not supported");
    }

    private static void InitializeCctViewModel(IPropertiesCct properties, CctViewModelData model)
    {
        if (properties == null)
        {
            return;
        }
        var cctMode = properties.CctMode;

        // A null mode leaves the model's existing CctModeValue, so the Static check below uses
        // whatever mode was already set.
        if (cctMode != null)
        {
            model.CctModeValue = GetRelevantCctMode(cctMode.Value);
        }
       

        if (model.CctModeValue == FeatureCct.CctMode.Static)
        {
            int totalCctNumberValue;

            if (properties.CctTotalList == null)
            {
                // A missing total is taken as zero, so no values are added.
                totalCctNumberValue = 0;
            }

            else
            {
                totalCctNumberValue = properties.CctTotalList.Value;
            }

            var cctNumbers = new int?[]
            {
                properties.CctValue1,
                properties.CctValue2,
                properties.CctValue3,
                properties.CctValue4,
                properties.CctValue5,
                properties.CctValue6,
                properties.CctValue7,
                properties.CctValue8,
                properties.CctValue9,
                properties.CctValue10,
            };

            var count = 0;

            // Values are appended to the existing list, which is not cleared first. For example, a
            // total of 3 with CctValue2 null adds CctValue1 and CctValue3; a total above 10 is
            // capped by the array length.
            while (count < cctNumbers.Length)
            {
                if (count < totalCctNumberValue && cctNumbers[count] != null)
                {
                    model.CctList.Add(cctNumbers[count].Value);
                }

                count = count + 1;
            }
        }


        model.Validate();
    }
    #endregion
}
