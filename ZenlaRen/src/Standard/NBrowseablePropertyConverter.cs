using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Expandable converter listing only browsable properties that are not hidden from the editor.
	/// </summary>
	internal class NBrowseablePropertyConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public NBrowseablePropertyConverter()
		{
		}

		/// <summary>
		/// Indicates that this object supports properties.
		/// </summary>
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}
		
		/// <summary>
		/// Returns the properties for this expandable object.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, Object value, Attribute[] attributes )
		{
			// With no context or no value there is nothing to expand, and null is returned instead
			// of an empty collection.
			if ( context == null || value == null )
				return null;

			// Only properties marked Browsable(true), or with no Browsable attribute, are returned
			// here.
			PropertyDescriptorCollection properties_1 = TypeDescriptor.GetProperties( value, new System.Attribute[] { new BrowsableAttribute( true ) } );
			PropertyDescriptorCollection properties_2 = new PropertyDescriptorCollection( null );
			for ( int i = 0; i < properties_1.Count; ++i )
			{
				try
				{
					PropertyDescriptor prop = properties_1[i];
					// Also drops properties marked EditorBrowsable(Never), which the browsable
					// filter alone would keep.
					if ( !prop.Attributes.Contains( new EditorBrowsableAttribute(EditorBrowsableState.Never) ) )
						properties_2.Add( prop );
				}
				catch ( System.Exception ex )
				{
					// A failing property is reported and skipped, so the remaining properties are
					// still listed.
					MessageBox.Show( ex.Message );
				}
			}
			
			return properties_2;
		}
		
	}
}
