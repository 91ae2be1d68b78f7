using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <summary>
	/// Summary description for NListBoxItem.
	/// This class is internal and subject to change.
	/// </summary>
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NListBoxItem
	{
		/// <summary>
		/// -1 means no image from the image list.
		/// </summary>
		internal int m_iImageIndex;
		internal Image m_Image;
		internal object m_Param;
		internal string m_sDescription;
		/// <summary>
		/// Written by the list box on each paint; drives selection detection in DrawListItem.
		/// </summary>
		internal Color m_BackColor;

		public NListBoxItem()
		{
			m_sDescription = "";
			// -1 keeps GetImage from looking in the image list.
			m_iImageIndex = -1;
		}

		public NListBoxItem(string desc)
		{
			m_sDescription = desc;
			m_iImageIndex = -1;
		}

		public NListBoxItem(string desc, int imgIndex)
		{
			m_sDescription = desc;
			m_iImageIndex = imgIndex;
		}

		public override string ToString()
		{
			return m_sDescription;
		}


		[Editor("System.Windows.Forms.Design.ImageIndexEditor", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter))]
		public int ImageIndex
		{
			get
			{
				return m_iImageIndex; 
			}
			set
			{
				m_iImageIndex = value;
			}
		}

		// fix for designer (code gen issue)
		// Description: if the image index is set to -1, the serializer
		// was generatin the line: listbox.ImageIndex = -1 (line sets the image index to -1).
		// so we need to implement ShouldSerializeXXX for this property
		// to prevent code gen. Although the value is serialized and saved at resx, the -1 value
		// does not notify a change in the designer that this value needs to be change.
		private bool ShouldSerializeImageIndex()
		{
			// Suppresses designer code for the default -1 so no redundant assignment line is
			// generated.
			return !(m_iImageIndex == -1);
		}

		public Image Image
		{
			get
			{
				return m_Image; 
			}
			set
			{
				m_Image = value;
			}
		}

		public object Param
		{
			get
			{
				return m_Param; 
			}
			set
			{
				m_Param = value;
			}
		}

		public string Description
		{
			get
			{
				return m_sDescription; 
			}
			set
			{
				m_sDescription = value;
			}
		}
	}
}
