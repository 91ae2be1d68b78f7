/*
 * A base gallery item whose registry form is just its alias: saving returns the alias unchanged,
 * and loading stores the whole string as the alias and always reports success.
 */
using System.ComponentModel;

namespace ZenlaRen.Standard
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGalleryItem
	{
		protected string m_sAlias;

		public NGalleryItem()
		{
		}
		public NGalleryItem(string sAlias)
		{
			m_sAlias = sAlias;
		}

		#region Public properties
		/// <summary>
		/// Thumbnail tooltip alias
		/// </summary>
		public string Alias
		{
			get
			{
				return m_sAlias;
			}
			set
			{
				m_sAlias = value;
			}
		}
		#endregion
		#region Persistance support
		internal virtual string SaveToRegistryString()
		{
			return m_sAlias;
		}
		internal virtual bool LoadFromRegistryString(string sRegistryString)
		{
			m_sAlias = sRegistryString;

			return true;
		}
		#endregion
	}	
}
