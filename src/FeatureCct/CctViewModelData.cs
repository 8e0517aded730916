#region Using Directives

using System;
using System.Collections.Generic;

using FeatureGenerics;
using FeatureGenerics.ViewModel;


#endregion

namespace FeatureCct
{
    /// <summary>
    /// Contains specific implementation of the CCT feature ViewModel
    /// </summary>
    public class CctViewModelData : FeatureViewModel
    {
        #region Constructor
        /// <summary>
        /// Constructor for ViewModel
        /// </summary>
        /// <param name="featureId">Feature Id to be set -- It is recommended that this be taken from the
        ///                          corresponding featureset object</param>
        /// <param name="readableName">Feature readable name that is to be displayed in the UI</param>
        /// <param name="featureVersion">Feature Version to be set</param>
        /// <param name="featureIdExtension">Extension to the Feature Id, if any</param>
        public CctViewModelData(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The parameter dictionary has to exist before the limits are set, because
            // SetParametersLimits indexes into it.
            InitializeParameterDictionary();

            SetParametersLimits();

            // The list always starts out empty, and the properties mapper adds to it without
            // clearing.
            CctList = new List<int>();
        }

        /// <summary>
        /// The copy constructor does not call SetParametersLimits; it relies on base.Copy for the
        /// limits.
        /// </summary>
        private CctViewModelData(CctViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            // The dictionary is rebuilt first so that base.Copy has parameter objects of its own
            // to copy into rather than sharing the source's.
            base.Copy(model);

            CctModeValue = model.CctModeValue;
            CctList = new List<int>(model.CctList);
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Mode of CCT
        /// </summary>
        public CctMode CctModeValue { get; set; }

        /// <summary>
        /// CCT Temperature value
        /// </summary>
        public Parameter<int> CctValue => (Parameter<int>)Parameters[CctParameters.CctValue];

        /// <summary>
        /// List of CCT 
        /// </summary>
        public List<int> CctList { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a deep copy of the ViewModel
        /// </summary>
        /// <returns>Returns a copy of the ViewModel</returns>
        public override object Clone()
        {
            // CctViewModel overrides Clone, so this copy is made only for a CctViewModelData itself.
            return new CctViewModelData(this);
        }

        /// <summary>
        /// Performs a Deep Copy of the passed-in model
        /// </summary>
        /// <param name="model">Model to which this model should be copied</param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            var cctModel = (CctViewModelData)model;
            CctModeValue = cctModel.CctModeValue;
            CctList = new List<int>(cctModel.CctList);

            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Whether the two ViewModel objects are equal
        /// </summary>
        /// <param name="other">ViewModel to compare this ViewModel to</param>
        /// <param name="compareEnable">Whether to compare the enable status of the two ViewModels</param>
        /// <param name="compareConfiguration">Whether to compare the configuration parameter in the two ViewModels</param>
        /// <returns>True if the ViewModels are different but only from the perspective of data read
        ///          from the device; in other words, if all the parameters that can be updated from the
        ///          device are the same. False otherwise</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as CctViewModelData;

            if (model == null)
            {
                // A model of a different type never counts as equal.
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        #region Parameter Methods

        /// <summary>
        /// Initializes the dictionary of parameters
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // The dictionary holds a single int parameter keyed "Temperatures", with kelvin as its
            // unit.
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    CctParameters.CctValue,
                    new Parameter<int>(CctParameters.CctValue, "")
                    {
                        Unit = FeatureGenericStrings.ViewModel_Kelvin
                    }
                }
            };
        }

        /// <summary>
        /// method to set the min and max limits
        /// </summary>
        private void SetParametersLimits()
        {
            ((Parameter<int>)Parameters[CctParameters.CctValue]).Min = 0;
            ((Parameter<int>)Parameters[CctParameters.CctValue]).Max = 6000;
        }

        #endregion

        #endregion

        #region Public Static Classes

        /// <summary>
        /// Contains all the possible parameters that are available as part of
        /// the Cct ViewModel
        /// </summary>
        public static class CctParameters
        {
            #region Public Static Properties

            /// <summary>
            /// Gets the Temperature value
            /// </summary>
            public static string CctValue => "Temperatures";

            #endregion
        }
        #endregion
    }
}
