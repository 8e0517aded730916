#region Using Directives

using System;
using FeatureGenerics.ViewModel;


#endregion

namespace FeatureCct
{
    /// <summary>
    /// Contains specific implementation of the CCT feature ViewModel
    /// </summary>
    public sealed class CctViewModel : CctViewModelData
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
        public CctViewModel(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The events are subscribed in the constructor and then re-subscribed around Copy, so
            // the handlers stay attached exactly once.
            SubscribeEvents();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Performs a Deep Copy of the passed-in model
        /// </summary>
        /// <param name="model">Model to which this model should be copied</param>
        public override void Copy(FeatureViewModel model)
        {
            // Any CctViewModelData is accepted here, not only a CctViewModel.
            var cctModel = model as CctViewModelData;

            if (cctModel == null)
            {
                throw new ArgumentException("Cannot perform copy as type is different");
            }

            // Unsubscribing during the base copy keeps per-property change events from firing in
            // the middle of the copy; one change notification is raised at the end instead.
            UnsubscribeEvents();

            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Creates a deep copy of the ViewModel
        /// </summary>
        /// <returns>Returns a copy of the ViewModel, subscribed to its own parameters</returns>
        public override object Clone()
        {
            var clone = new CctViewModel(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            clone.Copy(this);
            return clone;
        }
        #endregion

    }
}
