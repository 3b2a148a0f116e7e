/*
 * Adds numeric range data to the effect and property identity inherited from EffectCommand: a
 * property value index, default, minimum, maximum and step.
 */
using System;

namespace Zalbevan
{
	public class EffectAdjustment : EffectCommand
	{
		private string _propertyValueIndex;   // Property Value Index
		/// <summary>
		/// Setters accept any value; no check keeps DefaultValue within MinValue..MaxValue or Step
		/// above zero.
		/// </summary>
		private double _defaultValue;    // Default Value
		private double _minValue;    // Minimum Value
		private double _maxValue;   // Maximum Value
		private double _step;       // Step

		public string PropertyValueIndex
		{
			get => this._propertyValueIndex;
			set => this._propertyValueIndex = value;
		}

		public double DefaultValue
		{
			get => this._defaultValue;
			set => this._defaultValue = value;
		}

		public double MinValue
		{
			get => this._minValue;
			set => this._minValue = value;
		}

		public double MaxValue
		{
			get => this._maxValue;
			set => this._maxValue = value;
		}

		public double Step
		{
			get => this._step;
			set => this._step = value;
		}
	}
}
