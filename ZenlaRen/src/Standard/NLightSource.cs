/*
 * Exposes a light source's position, direction, colors, attenuation and spotlight settings as
 * categorized properties for a PropertyGrid, storing them in fields of NLightSourceBase. It also
 * supplies a collection type with a modal editor for lists of such lights. The numeric setters
 * bound their input before storing it. NLightSourceCollectionEditor opens an
 * NLightSourceCollectionForm on the current collection and returns either the input unchanged, on
 * Cancel, or the form's output collection, whose new entries are default NLightSource objects.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLightSource.
	/// </summary>
	/// 
	[Serializable()]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(NBrowseablePropertyConverter))]
	public class NLightSource:NLightSourceBase
	{
		public NLightSource()
		{
		}

		[Category("General"),
		Description("A vector which specifies the position of the light source in 3D space.")
		]
		public NVector Position
		{
			// The getter returns a new NVector built from the stored components, so changing a
			// component of the returned value does not move the light; assign a whole vector
			// instead. The setter copies the three components and keeps no reference to the
			// argument.
			get {return (new NVector(m_Position.x,m_Position.y, m_Position.z));}
			set {	m_Position.x = value.x;
					m_Position.y = value.y;
					m_Position.z = value.z;}
		}

		[Category("General"),
		Description("A vector which specifies the direction of the light source."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NVector Direction
		{
			get {return (new NVector(m_Direction.x,m_Direction.y, m_Direction.z));}
			set {	m_Direction.x = value.x;
					m_Direction.y = value.y;
					m_Direction.z = value.z;}
		}

		[	Category("Emission"),
		Description("The ambient color emitted by this light source. ")
		]
		public Color Ambient{
			get { return m_AmbientColor.Color;}
			set { m_AmbientColor.Color = value;}
		}
		[	Category("Emission"),
		Description("The specular color emitted by this light source. ")
		]
		public Color Specular{
			get { return m_SpecularColor.Color;}
			set { m_SpecularColor.Color = value;}
		}
		[	Category("Emission"),
		Description("The diffuse color emitted by this light source. ")
		]
		public Color Diffuse{
			get { return m_DiffuseColor.Color;}
			set { m_DiffuseColor.Color = value;}
		}

		[	Category("Attenuation"),
		Description("Specifies the constant attenuation factor for this light."),
		DefaultValue(1.0f)
		]
		public float ConstantAttenuation
		{
			get { return m_fConstantAttenuation;}
			set { float fNew = value;
				  // The value is passed through ClampValueFloat with bounds 0 and 10000 before it
				  // is stored; DefaultValue lets the grid show non-default values in bold and
				  // reset the property to 1.
				  NSystem.ClampValueFloat(0, 10000, ref fNew);
				  m_fConstantAttenuation = fNew;
				}
		}

		[	Category("Attenuation"),
		Description("Specifies the linear attenuation factor for this light."),
		DefaultValue(0.0f)
		]
		public float LinearAttenuation
		{
			get { return m_fLinearAttenuation;}
			set { float fNew = value;
				  NSystem.ClampValueFloat(0, 10000, ref fNew);
				  m_fLinearAttenuation = fNew;
				}
		}

		[	Category("Attenuation"),
		Description("Specifies the quadratic attenuation factor for this light."),
		DefaultValue(0.0f)
		]
		public float QuadraticAttenuation
		{
			get { return m_fQuadraticAttenuation;}
			set { float fNew = value;
				  NSystem.ClampValueFloat(0, 10000, ref fNew);
				  m_fQuadraticAttenuation = fNew;
				}
		}

		[	Category("Spotlight"),
		Description("The spot cutoff angle of the light source."),
		DefaultValue(180.0f)
		]
		public float SpotCutoff
		{
			get { return m_fSpotCutoff;}
			set { float fNew = value;
				  // Exactly 180 skips ClampValueFloat and is stored as given; any other value is
				  // passed through it with bounds 0 and 90.
				  if(fNew != 180) NSystem.ClampValueFloat(0, 90, ref fNew);
				  m_fSpotCutoff = fNew;
				}
		}

		[	Category("Spotlight"),
		Description("The spot exponent specifies the intensity distribution of a spot light. "),
		DefaultValue(0.0f)
		]
		public float SpotExponent
		{
			get { return m_fSpotExponent;}
			set { float fNew = value;
				  // The exponent is bounded the same way, with 0 and 128.
				  NSystem.ClampValueFloat(0, 128, ref fNew);
				  m_fSpotExponent = fNew;
				}
		}
		[	Category("General"),
		Description("Selects between positional and directional light source."),
		DefaultValue(LightSourceType.lstOmni)
		]
		public LightSourceType LightSourceType
		{
			// The type has no field here; both accessors defer to GetLightSourceType and
			// SetLightSourceType of the base class.
			get { return GetLightSourceType();}
			set { SetLightSourceType(value);}
		}
	}

	/// <summary>
	/// Summary description for NLightSourceCollection.
	/// </summary>
	[
	Serializable(),
	ClassInterface(ClassInterfaceType.AutoDual)
	]
	[Editor(typeof(NLightSourceCollectionEditor),typeof(System.Drawing.Design.UITypeEditor))]

	public class NLightSourceCollection : System.Collections.ArrayList
	{
		public NLightSourceCollection()
		{
		}
 		/// <summary>
 		/// Clones element by element, so the copy shares no NLightSource with this list; every
 		/// element must be an NLightSource or the cast throws InvalidCastException.
 		/// </summary>
 		public override object Clone()
		{
			NLightSourceCollection coll = new NLightSourceCollection();
			for (int i=0;i<Count;i++)
			{
				NLightSource current = (NLightSource)this[i];
				coll.Add((NLightSource)current.Clone());
			}
			return coll;
		}

		public void Add(NLightSource lightSource)
		{
			base.Add(lightSource);
		}

		/// <summary>
		/// Hides ArrayList's indexer with a typed, get-only one; assigning an element needs a
		/// reference typed as ArrayList.
		/// </summary>
		public new NLightSource this[int Index]
		{
			get {return (NLightSource) base[Index];}
		}
	}
	/// <summary>
	/// Summary description for NLightSourceCollectionEditor.
	/// </summary>
	/// 
	class NLightSourceCollectionEditor:UITypeEditor
	{
		public NLightSourceCollectionEditor()
		{

		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that calls EditValue.
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{    
			NLightSourceCollectionForm f = new NLightSourceCollectionForm(true);
			f.m_CollectionIn = (NLightSourceCollection)inObj;
			// On Cancel the grid gets back the same object, so the property is left as it was.
			if (f.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
			{
				return inObj;
			}
			else
			{
				return f.m_CollectionOut;
			}
		}
	}

	class NLightSourceCollectionForm:NCollectionForm
	{
		public NLightSourceCollectionForm(bool bTopLevel):base("Light Source Collection Editor",bTopLevel)
		{
			m_sAddButtonTooltip = "Add Light Source";
			m_sDeleteButtonTooltip = "Delete Light Source";
		}
		protected override object OnAddButtonClicked()
		{
			// Each Add press inserts a light with the default settings of NLightSource.
			return new NLightSource();
		}
		protected override object CreateCollection()
		{
			return new NLightSourceCollection();
		}
		protected override string GetObjectName(object obj, int index)
		{
			// Names come only from the position in the list, not from the light's settings.
			return "Light source - " + index.ToString();
		}
		protected override int GetImageIndex(object obj, int index)
		{
			return 42;
		}
		protected override int GetCustomButtonCount()
		{
			return 0;
		}
		protected override void AddCustomButtonsToToolbar()
		{
		}
		protected override void OnCustomButtonClicked(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e){}

	}
}
