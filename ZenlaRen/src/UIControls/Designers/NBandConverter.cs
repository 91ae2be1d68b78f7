/*
 * Lets designer code serialization describe a band as a call to the parameterless NBand
 * constructor, while every other conversion falls through to the base TypeConverter.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel;

using ZenlaRen.UIControls.PanelBar;

namespace ZenlaRen.UIControls.Designers
{
	internal class NBandConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			if (destType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertTo (context, destType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
		{
			if(destType == typeof(InstanceDescriptor))
				return new InstanceDescriptor(typeof(NBand).GetConstructor(Type.EmptyTypes), null, false);
			return base.ConvertTo (context, culture, value, destType);
		}

	}
}
