// Stands in for the host tool's framework (FeatureGenerics.ViewModel): parameters and the
// base feature view model, written for this plug-in from its callers.

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// A view model parameter whatever the type of its value
    /// </summary>
    public abstract class Parameter
    {
        /// <summary>
        /// Raised whenever the value is set
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Whether the value lies within Min..Max
        /// </summary>
        public abstract bool IsWithinLimits { get; }

        /// <summary>
        /// Takes the value and the limits of a parameter of the same type
        /// </summary>
        public abstract void CopyFrom(Parameter other);

        /// <summary>
        /// Whether the values of the two parameters are equal
        /// </summary>
        public abstract bool ValueEquals(Parameter other);

        /// <summary>
        /// Raises ValueChanged
        /// </summary>
        protected void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A view model parameter holding a value of type T within limits
    /// </summary>
    public class Parameter<T> : Parameter
    {
        #region Fields

        private T value;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a parameter; the name and description are the host's to show
        /// </summary>
        public Parameter(string name, string description)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The value; setting it raises ValueChanged
        /// </summary>
        public T Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
                OnValueChanged();
            }
        }

        /// <summary>
        /// Lowest valid value
        /// </summary>
        public T Min { get; set; }

        /// <summary>
        /// Highest valid value
        /// </summary>
        public T Max { get; set; }

        /// <summary>
        /// Unit of the value
        /// </summary>
        public string Unit { get; set; }

        /// <inheritdoc/>
        public override bool IsWithinLimits =>
            Comparer<T>.Default.Compare(Value, Min) >= 0 && Comparer<T>.Default.Compare(Value, Max) <= 0;

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        public override void CopyFrom(Parameter other)
        {
            var parameter = (Parameter<T>)other;
            Min = parameter.Min;
            Max = parameter.Max;
            Value = parameter.Value;
        }

        /// <inheritdoc/>
        public override bool ValueEquals(Parameter other)
        {
            return other is Parameter<T> parameter && EqualityComparer<T>.Default.Equals(Value, parameter.Value);
        }

        #endregion
    }

    /// <summary>
    /// Base of every feature's view model
    /// </summary>
    public abstract class FeatureViewModel
    {
        #region Constructor

        /// <summary>
        /// Sets the feature's identity; the derived model fills Parameters
        /// </summary>
        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the model changed
        /// </summary>
        public event EventHandler<bool> ViewModelChanged;

        #endregion

        #region Public Properties

        public string FeatureId { get; }

        public string ReadableName { get; }

        public int FeatureVersion { get; }

        public int? FeatureIdExtension { get; }

        /// <summary>
        /// The model's parameters by name
        /// </summary>
        public Dictionary<string, Parameter> Parameters { get; set; }

        /// <summary>
        /// Whether every parameter lay within its limits at the last validation
        /// </summary>
        public bool IsValid { get; private set; } = true;

        #endregion

        #region Public Methods

        public abstract void InitializeParameterDictionary();

        public abstract object Clone();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        /// <summary>
        /// Takes each parameter's value and limits, and the validity, from the given model
        /// </summary>
        public virtual void Copy(FeatureViewModel model)
        {
            foreach (var pair in model.Parameters)
            {
                Parameters[pair.Key].CopyFrom(pair.Value);
            }

            IsValid = model.IsValid;
        }

        /// <summary>
        /// Sets IsValid from every parameter's value lying within its limits
        /// </summary>
        public void Validate()
        {
            IsValid = Parameters.Values.All(parameter => parameter.IsWithinLimits);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Compares the parameters' values when compareConfiguration is set
        /// </summary>
        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return !compareConfiguration || Parameters.All(pair =>
                other.Parameters.TryGetValue(pair.Key, out var parameter) && pair.Value.ValueEquals(parameter));
        }

        protected void InvokeViewModelChanged(bool changed)
        {
            ViewModelChanged?.Invoke(this, changed);
        }

        /// <summary>
        /// Validates the model and raises ViewModelChanged whenever a parameter's value is set
        /// </summary>
        protected void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged += OnParameterChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged -= OnParameterChanged;
            }
        }

        #endregion

        #region Private Methods

        private void OnParameterChanged(object sender, EventArgs e)
        {
            Validate();
            InvokeViewModelChanged(true);
        }

        #endregion
    }
}
