/*
 * A gallery item that adds a file name, stored in the registry as the file name, a semicolon, then
 * the alias.
 */
using System;

namespace ZenlaRen.Standard
{
	internal class NImageGalleryItem : NGalleryItem
	{
		#region Fields
		protected string m_sFileName;
		#endregion
		#region Constructor and destructor
		public NImageGalleryItem() : base()
		{
		}
		
		public NImageGalleryItem(string sFileName, string sAlias) : base(sAlias)
		{
			m_sFileName = sFileName;
		}
		#endregion
		#region Public methods
		public string FileName
		{
			get
			{
				return m_sFileName;
			}
			set
			{
				m_sFileName = value;
			}
		}
		#endregion
		#region Persistance support
		internal override string SaveToRegistryString()
		{
			return m_sFileName + ";" + base.SaveToRegistryString();
		}

		internal override bool LoadFromRegistryString(string sRegistryString)
		{
			// The string is split at the first semicolon: "a.png;Sunset" gives FileName a.png and
			// Alias Sunset. A string with no semicolon returns false, and the gallery skips that
			// item.
			int nIndex = sRegistryString.IndexOf(";");

			if (nIndex == -1)
            {
                return false;
            }

            m_sFileName = sRegistryString.Substring(0, nIndex);

			return base.LoadFromRegistryString(sRegistryString.Substring(nIndex + 1));
		}		
		#endregion
	}
}
