using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// This class represents event arguments.
	/// It represents a collection of parameters.
	/// It is a simple dictionary : (name of the parameter, value)
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]	
	public class NEventArgs : EventArgs
	{
		//---------------------------------------------------
		// Attributes
		//---------------------------------------------------

		// It maps the name of the parameter to its value
		protected SortedList m_mapName2Value;

		//-----------------------------------------------------------------

		public NEventArgs()
		{
			// SortedList keeps entries in key order, so the index-based getters follow sorted
			// names, not the order the entries were added.
			m_mapName2Value = new SortedList();
		}

		//-----------------------------------------------------------------
		// Properties
		//-----------------------------------------------------------------
		public SortedList Params
		{
			// Returns the live list. Callers add parameters through it.
			get { return m_mapName2Value; }
		}
		//-----------------------------------------------------------------
		// Methods
		//-----------------------------------------------------------------

		public int GetIntParamAt(int index)
		{
			// Values outside the int range throw OverflowException. A null value gives 0. A bad
			// index throws ArgumentOutOfRangeException.
			return Convert.ToInt32(m_mapName2Value.GetByIndex(index));
		}

		public int GetIntNamedParamAt(String name)
		{
			// A missing name gives 0.
			return Convert.ToInt32(m_mapName2Value[name]);
		}

		public object GetObjectParamAt(int index)
		{
			return m_mapName2Value.GetByIndex(index);
		}

		public String GetStringParamAt(int index)
		{
			return Convert.ToString(m_mapName2Value.GetByIndex(index));
		}

		public String GetStringNamedParamAt(String name)
		{
			// A missing name or a null value gives an empty string.
			return Convert.ToString(m_mapName2Value[name]);
		}

		public object GetObjectNamedParamAt(String name)
		{
			return m_mapName2Value[name];
		}
	}
}
