/*
 * Describes a selected chart element as its ChartElement kind plus a path of indices, and converts
 * it to and from a comma-separated string. GetLevels fixes how many indices each kind carries, and
 * ToString writes exactly that many.
 */
using System;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Returns the type of chart element and the indices of a selected element
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct NObjectDescription
	{
		public object		m_Object;
		public ChartElement m_nChartElement;
		public int[]		m_arrIndices;

		#region	Convenience Methods
		public override string ToString()
		{
			// Example: a DataPoint with indices {2,0,7} gives the element's integer value followed
			// by ",2,0,7". m_arrIndices must hold at least GetLevels() entries.
			string sPostback = ((int)m_nChartElement).ToString();
			for (int nLevel = 0 ; nLevel < GetLevels() ; nLevel ++)
				sPostback += "," + m_arrIndices[nLevel].ToString();
			return sPostback;
		}
		
		public void FromString(string sPostback)
		{
			string[] vPostback = sPostback.Split(new char[] {','});

			m_nChartElement = (ChartElement)System.Convert.ToInt32(vPostback[0]);

			// With a single field, m_arrIndices is left as it was rather than cleared. The number
			// of indices read is not checked against GetLevels.
			if (vPostback.Length > 1)
			{
				m_arrIndices = new int[vPostback.Length - 1];
				for (int nPost = 1 ; nPost < vPostback.Length ; nPost ++)
					m_arrIndices[nPost - 1] = System.Convert.ToInt32(vPostback[nPost]);
			}
		}

		public	int GetLevels()
		{
			switch(m_nChartElement)
			{
				case ChartElement.Nothing:
				case ChartElement.ControlBackground:
					return 0 ;

				case ChartElement.Legend:
				case ChartElement.Label:
				case ChartElement.Watermark:
					return 1 ;

				case ChartElement.Axis:
				case ChartElement.ChartWall:
				case ChartElement.LegendDataItem:
					return 2 ;

				case ChartElement.DataPoint:
				case ChartElement.AxisStripe:
					return 3 ;

				case ChartElement.SurfaceDataPoint:
					return 4 ;

				default:
					return 0 ;
			}
		}
		#endregion
	}
}
