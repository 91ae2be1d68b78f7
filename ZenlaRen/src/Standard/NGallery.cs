/*
 * Keeps a list of gallery items in sync with one registry key under HKEY_LOCAL_MACHINE, with one
 * string value per item. The constructor loads the list at once. ReadFromRegistry asks the
 * overridable CreateNewGalleryItem for an empty item for each value, and keeps the item only if it
 * parses. WriteToRegistry replaces the stored values with Item0, Item1 and so on, in list order.
 */
using System.Text;
using Microsoft.Win32;

namespace ZenlaRen.Standard
{
	internal class NGallery : System.Collections.ArrayList
	{
		protected string m_sGalleryName; // gallery key name in the registry
		
		public NGallery(string sGalleryName)
		{
			m_sGalleryName = sGalleryName;
			ReadFromRegistry();
		}

		public void ReadFromRegistry()
		{
			RegistryKey oGalleryKey = null;
			NGalleryItem oItem;

			StringBuilder oItemName = new StringBuilder();

			try
			{
				// The key is opened read-only and is null when it does not exist yet.
				oGalleryKey = GetGalleryRegistryKey(false);

				if (oGalleryKey != null)
				{
					string[] ItemNames = oGalleryKey.GetValueNames();
					
					// The list is emptied only when the key exists; when there is no key, the
					// items already in the list stay.
					Clear();

					for (int nIndex = 0 ; nIndex < ItemNames.GetLength(0) ; nIndex++)
					{
						oItem = CreateNewGalleryItem();

						if (oItem.LoadFromRegistryString((string)oGalleryKey.GetValue(ItemNames[nIndex])) == true)
							Add(oItem);
					}
				}
			}
			finally
			{
				if (oGalleryKey != null)
					oGalleryKey.Close();
			}
		}

		public void WriteToRegistry()
		{
			RegistryKey oGalleryKey = null;
			NGalleryItem oItem;

			StringBuilder oItemName = new StringBuilder();
			
			try
			{
				oGalleryKey = GetGalleryRegistryKey(true);

				// Every old value is removed first. If three items had been saved and two remain,
				// Item2 would otherwise be read back later as a stale entry.
				string[] ItemNames = oGalleryKey.GetValueNames();

				// delete all items to avoid problems
				for (int i = 0 ; i < ItemNames.GetLength(0) ; i++)
					oGalleryKey.DeleteValue(ItemNames[i]);

				for (int i = 0 ; i < this.Count ; i++)
				{
					oItem = (NGalleryItem)this[i];
					
					// item name
					oItemName.Append("Item");
					oItemName.AppendFormat("{0}", i);
				
					oGalleryKey.SetValue(oItemName.ToString(), oItem.SaveToRegistryString());
					oItemName.Remove(0, oItemName.Length);
				}
			}
			finally
			{
				if (oGalleryKey != null)
					oGalleryKey.Close();
			}
		}

		public NGalleryItem FindItemByAlias(string alias)
		{
			NGalleryItem oItem;

			// Loop through all items
			for (int i = 0 ; i < this.Count ; i++)
			{
				oItem = (NGalleryItem)this[i];

				// This is plain string equality, so the first match in list order wins, and null
				// is returned when no item matches.
				if (oItem.Alias == alias)
					return oItem;
			}
			
			return null;
		}
		
		protected RegistryKey GetGalleryRegistryKey(bool bWriteable)
		{
			string sKeyPath = @"Software\Nevron\ChartNet\" + m_sGalleryName;

			if (bWriteable)
				return Registry.LocalMachine.CreateSubKey(sKeyPath);

			return Registry.LocalMachine.OpenSubKey(sKeyPath, false);
		}
		protected virtual NGalleryItem CreateNewGalleryItem()
		{
			return null;
		}		
	}
}
