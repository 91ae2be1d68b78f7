/*
 * Formats an NVector as a labelled string of its x, y and z components for TypeDescriptor-based
 * conversion; any other value or target type is handed to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace ZenlaRen.GraphicsCore
{
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NVectorTypeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(NVector))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is NVector)
			{
				NVector nVector = (NVector)value;
				// With x=1, y=2, z=3 this gives "X:1   Y:2   Z:3"; each component uses ToString(),
				// not the culture argument.
				return "X:" + nVector.x.ToString() + "   Y:" + nVector.y.ToString() + "   Z:" + nVector.z.ToString();
			}
			// Non-NVector values and other target types fall back to base conversion.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}





}
