/*
 * Describes one source column of a sheet mapping: its 0-based index counted from the sheet's
 * FirstColumn and its 'Sheet$Column' reference, which XLMappings uses as a dictionary key.
 */
using System;

namespace Melleren.DataExchange.Default
{
	internal class XLColumnMapping
	{
		private Int32 m_colIndex;

		public Int32 ColIndex
		{
			get { return m_colIndex; }
			set { m_colIndex = value; }
		}


		private String m_xlSheet;

		public String XlSheet
		{
			get { return m_xlSheet; }
			set { m_xlSheet = value; }
		}


		private String m_xlColumn;

		public String XlColumn
		{
			get { return m_xlColumn; }
			set { m_xlColumn = value; }
		}

		public String XlColumnRef
		{
			get 
			{ 
				return m_xlSheet + "$" + m_xlColumn;
			}
			set 
			{
				// The value must contain exactly one '$', so a sheet name containing '$' is
				// rejected with ArgumentException.
				String[] refs = value.Split(new char[] { '$' });
				if (refs.Length != 2)
					throw new ArgumentException(String.Format("Ungültiger Excel-Spaltenverweis: '{0}'", value), "XlColumnRef");
				m_xlSheet = refs[0];
				m_xlColumn = refs[1];
			}
		}


	    public XLColumnMapping(Int32 colIndex, String xlSheet, String xlColumn)
		{
			m_colIndex = colIndex;
			m_xlSheet = xlSheet;
			m_xlColumn = xlColumn;

		}

		public XLColumnMapping() : this(-1, String.Empty, String.Empty)
		{
		}

	}


}
