using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Summary description for NBrowseablePropertyConverter.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NBrowseablePropertyConverter:ExpandableObjectConverter
	{
		public NBrowseablePropertyConverter()
		{}
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			// Without both a context and a value, no properties are offered.
			if(context == null || value == null)
				return null;
			// get the collection of properties
			PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(value, new Attribute[] {new BrowsableAttribute(true)} );

			// create the collection to place them in
			PropertyDescriptorCollection newProps = new PropertyDescriptorCollection(null);

			// loop through and view each item
			for (int i = 0; i < baseProps.Count; i++)
			{
				// If one property fails, its message is shown and that property is left out. The
				// rest are still returned.
				try
				{
					PropertyDescriptor thisProp = baseProps[i];

					// skip the properties marked EditorBrowsable Never
					if (!thisProp.Attributes.Contains(new EditorBrowsableAttribute(EditorBrowsableState.Never)))
					{
						newProps.Add(thisProp);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			return newProps;
		}
	}
}
