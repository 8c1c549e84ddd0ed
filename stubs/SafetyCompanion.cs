// Stand-in for the safety controller library's field attribute: it keeps a field's kind and initial value.
using System;
using __Datatypes;

namespace SafetyCompanion
{
	[AttributeUsage(AttributeTargets.Field)]
	public class __FieldAttribute : Attribute
	{
		public readonly FieldType Kind;
		public readonly int InitialValue;

		public __FieldAttribute(FieldType kind, int initialValue, int module, int channel, bool flag)
		{
			this.Kind = kind;
			this.InitialValue = initialValue;
		}
	}
}
