/*
 * Converts an advanced gradient fill to and from one line of text for the gallery's stored
 * entries, with the alias handled by the base item after the first semicolon. Saving writes every
 * number in invariant culture, and floats in round-trip "R" format, so loading gives back the same
 * values. Loading parses into a fresh gradient and replaces the held one only once every point has
 * parsed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Gallery entry holding an advanced gradient and its alias. Stored as
	/// "background|point|point...;alias", each point as "argb,x,y,angle,intensity,shape".
	/// </summary>
	internal class NAGGalleryItem : NGalleryItem
	{
		protected NAdvancedGradientFill m_AdvancedGradient;

		public NAGGalleryItem() : base()
		{
			m_AdvancedGradient = new NAdvancedGradientFill();
		}

		public NAGGalleryItem(NAdvancedGradientFill advancedGradient, string sAlias) : base(sAlias)
		{
			m_AdvancedGradient = advancedGradient;
		}

		public NAdvancedGradientFill AdvancedGradientDescription
		{
			get { return m_AdvancedGradient; }
			set { m_AdvancedGradient = value; }
		}

		internal override string SaveToRegistryString()
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			StringBuilder sb = new StringBuilder();
			// Background colour first, then each point led by '|'; one point gives
			// "bg|argb,x,y,angle,intensity,shape;alias".
			sb.Append(m_AdvancedGradient.BackgroundColor.ToArgb().ToString(ci));
			foreach (NAdvancedGradientPoint point in m_AdvancedGradient.Points)
			{
				sb.Append('|');
				sb.Append(point.Color.ToArgb().ToString(ci)).Append(',');
				sb.Append(point.X.ToString("R", ci)).Append(',');
				sb.Append(point.Y.ToString("R", ci)).Append(',');
				sb.Append(point.Angle.ToString("R", ci)).Append(',');
				sb.Append(point.Intensity.ToString("R", ci)).Append(',');
				sb.Append(((int)point.Shape).ToString(ci));
			}
			sb.Append(';');
			sb.Append(base.SaveToRegistryString());
			return sb.ToString();
		}

		/// <summary>
		/// A string that does not parse is rejected, so the gallery skips the entry.
		/// </summary>
		internal override bool LoadFromRegistryString(string sRegistryString)
		{
			// Only the first semicolon splits, so an alias that itself holds ';' reaches the base
			// item intact.
			int nIndex = sRegistryString.IndexOf(';');
			if (nIndex == -1)
				return false;

			CultureInfo ci = CultureInfo.InvariantCulture;
			// Parsing into a new object leaves m_AdvancedGradient unchanged when any value fails.
			NAdvancedGradientFill gradient = new NAdvancedGradientFill();
			try
			{
				string[] parts = sRegistryString.Substring(0, nIndex).Split('|');
				gradient.BackgroundColor = Color.FromArgb(int.Parse(parts[0], ci));
				// Points start at index 1; a string with only a background colour gives an empty
				// point list, and a point with fewer than six values throws and is rejected.
				for (int i = 1; i < parts.Length; i++)
				{
					string[] values = parts[i].Split(',');
					gradient.Points.Add(new NAdvancedGradientPoint(
						Color.FromArgb(int.Parse(values[0], ci)),
						float.Parse(values[1], ci),
						float.Parse(values[2], ci),
						float.Parse(values[3], ci),
						float.Parse(values[4], ci),
						(AGPointShape)int.Parse(values[5], ci)));
				}
			}
			catch (Exception)
			{
				return false;
			}
			m_AdvancedGradient = gradient;
			// The gradient is already replaced here, whatever the base item's alias parse returns.
			return base.LoadFromRegistryString(sRegistryString.Substring(nIndex + 1));
		}
	}
}
