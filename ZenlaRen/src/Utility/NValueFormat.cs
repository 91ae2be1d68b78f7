/*
 * Formats a value as text. FormatValue converts the input to double, then picks a format from the
 * Format setting: either a standard numeric or date pattern applied with the stored culture, or
 * the CustomFormat string. Date and time formats read the double as an OLE Automation date.
 * Instances are serializable and cloneable with their own copy of the culture.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;

namespace ZenlaRen.Utility
{
	[Serializable, ClassInterface(ClassInterfaceType.AutoDual), Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	public class NValueFormat : ICloneable
	{
		protected System.Globalization.CultureInfo m_CultureInfo;
		protected ValueFormat m_Format;
		protected string m_sCustomFormat;

		public NValueFormat()
		{
			// Defaults are the calling thread's current culture, ValueFormat.Default and an empty
			// custom format.
			m_CultureInfo = System.Globalization.CultureInfo.CurrentCulture;
			m_Format = ValueFormat.Default;
			m_sCustomFormat = "";
		}

		[Category("General"),
		Description("Allows you to localize the value formatting for a specific language and region.")]
		public System.Globalization.CultureInfo CultureInfo
		{
			get {return m_CultureInfo;}
			set {m_CultureInfo = value;}
		}

		[Category("General"),
		Description("Specifies the used predefined format.")]
		public ValueFormat Format
		{
			get {return m_Format;}
			set {m_Format = value;}
		}

		[Category("General"),
		Description("Specifies a custom format string.")]
		public string CustomFormat
		{
			get {return m_sCustomFormat;}
			set {m_sCustomFormat = value;}
		}

		public string FormatValue(object obj)
		{
			object oNumber = null;

			try
			{
				// Conversion uses the current culture's number format, not m_CultureInfo, so how a
				// string such as "1,5" parses depends on the thread culture. Null or
				// non-convertible input is rethrown as a plain Exception carrying the original
				// message.
				oNumber = ((IConvertible)obj).ToDouble(System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
			} // try
			catch (Exception ex)
			{
				throw new Exception("failed to convert to double object: "+ex.Message);
			} // catch
				
			double d = (double)oNumber;
			string sResult = "";

			switch (m_Format)
			{
				// No format provider is passed here, so custom formats use the thread's current
				// culture, unlike the predefined cases, which use m_CultureInfo.
				case ValueFormat.CustomNumber:	sResult = d.ToString(m_sCustomFormat); break;

				case ValueFormat.CustomDateTime:
				{
					// FromOADate reads the whole part as days and the fraction as time of day;
					// values outside its range throw ArgumentException, which is not caught here.
					DateTime dt = DateTime.FromOADate(d);
					sResult = dt.ToString(m_sCustomFormat);
					break;
				}
			
				case ValueFormat.Default:	sResult = d.ToString(m_CultureInfo); break;

				case ValueFormat.Currency:	sResult = d.ToString("C", m_CultureInfo); break;

				case ValueFormat.Scientific:	sResult = d.ToString("E", m_CultureInfo); break;

				case ValueFormat.Percentage:	sResult = d.ToString("P", m_CultureInfo); break;

				case ValueFormat.Date:	
				{
					DateTime dt = DateTime.FromOADate(d);
					sResult = dt.ToString("d", m_CultureInfo); 
					break;
				}
			
				case ValueFormat.LongDate:
				{
					DateTime dt = DateTime.FromOADate(d);
					sResult = dt.ToString("D", m_CultureInfo); 
					break;
				}

				case ValueFormat.Time:
				{
					DateTime dt = DateTime.FromOADate(d);
					sResult = dt.ToString("t", m_CultureInfo); 
					break;
				}

				case ValueFormat.DateTime:
				{
					DateTime dt = DateTime.FromOADate(d);
					sResult = dt.ToString("f", m_CultureInfo); 
					break;
				}
			} // switch

			// A ValueFormat value with no case above yields an empty string.
			return sResult;
		} // NValueFormat.FormatValue()

		public object Clone()
		{
			// Clone copies the culture so the clone can change its settings independently. A null
			// culture or custom format, which the setters allow, makes Clone throw
			// NullReferenceException.
			return new NValueFormat()
			{
				m_CultureInfo = (System.Globalization.CultureInfo)this.m_CultureInfo.Clone(),
				m_sCustomFormat = (string)this.m_sCustomFormat.Clone(),
				m_Format = this.m_Format
			};
		} // Clone()
	}
}
