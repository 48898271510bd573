// Stand-in for Malee's ReorderableAttribute: an inspector marker, no effect at run time.
using System;

namespace Malee
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableAttribute : Attribute
	{
	}
}
