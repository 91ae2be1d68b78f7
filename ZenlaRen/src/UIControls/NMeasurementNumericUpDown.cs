using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.Utility;

namespace ZenlaRen.UIControls
{
	[ToolboxItem(false)]
	public class NMeasurementNumericUpDown : NNumericUpDown
	{
		internal MeasurementUnit m_Measurement;
		internal short m_DecimalPlaces;
		
		public NMeasurementNumericUpDown()
		{
			// Going through the property sets the inch Increment, unless the field already equals
			// Inch and the setter returns early; the decimal places are then set explicitly below.
			MeasurementUnit = MeasurementUnit.Inch;
			m_DecimalPlaces = 0;
			Minimum = 0;
			Maximum = 10000;
		}
		
		/// <summary>
		/// Replaces the base text formatting so the value shows in the current unit with
		/// m_DecimalPlaces digits; the base DecimalPlaces setting plays no part in the shown text.
		/// </summary>
		protected override void UpdateEditText()
		{
			Text = NEnvironment.FormatValue((float)Value, m_Measurement, m_DecimalPlaces);
		}
		
		/// <summary>
		/// Reparses the typed text on every key release, so Value follows the text while the user
		/// is still editing.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);
			if (Text.Length == 0) return;
			
			StringBuilder sb = new StringBuilder();
			char[] chars = Text.ToCharArray();
			
			try
			{
				for (int i=0; i<chars.Length; i++)
				{
					char c = chars[i];
					
					// stop before a two-character unit suffix like "in" or "mm"
					if (i == chars.Length-2 && !char.IsNumber(c) && !char.IsNumber(chars[i+1])) break;
					sb.Append(c);
				}
				decimal dec = decimal.Parse(sb.ToString());
				// A parsed number outside Minimum..Maximum is ignored and Value keeps its previous
				// setting.
				if (dec >= Minimum && dec <= Maximum) Value = dec;
			}
			catch {}	// cannot parse if number is too long otherwise
		}
		
		protected override void OnValueChanged(System.EventArgs e)
		{
			if (Value < Minimum) 
				Value = Minimum;
			if (Value > Maximum) 
				Value = Maximum;
			base.OnValueChanged(e);
		}
		
		// The BorderStyle should always be Fixed3D as the NNumericUpDown 
		// control draws the border manually.  (You can't put a custom 
		// border on Fixed3D anyway!)
		public new BorderStyle BorderStyle 
		{
			get { return base.BorderStyle; }
			set
			{
				// BorderStyle must always be fixed 3D
				// otherwise we can't draw the border
				if (value != BorderStyle.Fixed3D)
					return;
				base.BorderStyle = value;
			}
		}
		
		/// Get/Sets the MeasurementUnit displayed.
		[DefaultValue(MeasurementUnit.Inch)]
		public MeasurementUnit MeasurementUnit
		{
			get { return m_Measurement; }
			set 
			{
				// An unchanged unit returns early, so an Increment set by a caller is not reset to
				// the unit's default.
				if (m_Measurement == value) return;
				
				m_Measurement = value;
				
				switch (m_Measurement)
				{
					case MeasurementUnit.Centimeter:
						Increment = 1m;
						m_DecimalPlaces = 0;
						break;
					
					case MeasurementUnit.Inch:
						Increment = 1m;
						m_DecimalPlaces = 0;
						break;
					
					case MeasurementUnit.Millimeter:
						Increment = 0.1m;
						m_DecimalPlaces = 2;
						break;
						
					case MeasurementUnit.Pica:
						Increment = 0.2m;
						m_DecimalPlaces = 1;
						break;
					
					// Any other unit keeps the previous Increment and decimal places.
					default:
						break;
				}
				// Only the text is redrawn in the new unit; Value itself is not converted.
				UpdateEditText();
			}
		}
		
		/// Gets the number of decimal places used for the current unit.
		[Browsable(false)]
		public short DecimalPlaces
		{
			get { return m_DecimalPlaces; }
		}
	}
}
