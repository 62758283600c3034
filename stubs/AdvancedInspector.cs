// A small working replacement for AdvancedInspector: the attributes that lay out the inspector, which has nothing to draw here.
using System;

namespace AdvancedInspector
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class InspectAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class TabAttribute : Attribute
	{
		public object tab;
		public TabAttribute(object tab) { this.tab = tab; }
	}
}
