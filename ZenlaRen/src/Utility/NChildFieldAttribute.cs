/*
 * Data-free marker attribute for fields; only its presence on a field carries meaning.
 */
using System;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// NChildField attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NChildFieldAttribute:Attribute
	{
		public NChildFieldAttribute()
		{}
	}
}
