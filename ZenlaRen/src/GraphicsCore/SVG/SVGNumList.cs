/*
 * Wraps a float array and renders it as space-separated invariant-culture numbers, the form
 * SVGPatternElement takes for viewBox.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct SVGNumList
	{
		#region Fields

        private float[] m_arrNumbers;
		
		#endregion
		#region Properties

		#endregion
		#region Methods

        public SVGNumList(float[] arrNumbers)
		{
			m_arrNumbers = arrNumbers;
		}

		public override string ToString()
		{
			return SVGNumList.Format(m_arrNumbers);
		}

		public static string Format(float[] arrNumbers)
		{
			string sString = "";

			// Every number, the last too, is followed by a space, so {0, 0, 10, 10} gives "0 0 10
			// 10 "; an empty array gives an empty string and a null array throws.
			for(int i=0;i<arrNumbers.Length;i++)
			{
				sString += arrNumbers[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
			}

			return sString;
		}
		
		#endregion

	}
}
