/*
 * Field-only marker attribute with no data; code can only test whether a field carries it.
 */
using System;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// NContextField attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NContextFieldAttribute:Attribute
	{
		public NContextFieldAttribute()
		{}
	}
}
