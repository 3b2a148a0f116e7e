/*
 * Base data holder naming an effect and one of its properties by display names, an effect match
 * name and a property index; EffectAdjustment derives from it to add value ranges.
 */
using System;

namespace Zalbevan
{
	public class EffectCommand
	{
		private string _effectDisplayName;    // Effect
		private string _propertyDisplayName;     // Property
		private string _effectMatchName;   // Effect Match Name
		private string _propertyIndex;    // Property Index

		public string EffectDisplayName
		{
			get => this._effectDisplayName;
			set => this._effectDisplayName = value;
		}

		public string PropertyDisplayName
		{
			get => this._propertyDisplayName;
			set => this._propertyDisplayName = value;
		}

		public string EffectMatchName
		{
			get => this._effectMatchName;
			set => this._effectMatchName = value;
		}

		public string PropertyIndex
		{
			get => this._propertyIndex;
			set => this._propertyIndex = value;
		}
	}
}
