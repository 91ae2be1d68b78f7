/*
 * Adds designer-facing properties, cloning and a modal editor to NLightModelBase, covering the
 * light source collection, the two lighting switches and the global ambient color. Clone and
 * ShowEditor both go through InitFromLightModel, which clones the light source collection and
 * copies the other three settings. ShowEditor gives an NObjectForm a shallow MemberwiseClone and,
 * unless the dialog is cancelled, copies the form's output back into this model. The parent is the
 * only back-pointer kept. GetUserControl uses it to ask an INBaseControl for a preview device and
 * otherwise falls back to a GDI preview scene.
 */
namespace ZenlaRen.Standard
{

using System;
using System.Runtime.InteropServices;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[ClassInterface(ClassInterfaceType.AutoDual)]
[Serializable]
[Editor(typeof(NObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
public class NLightModel 
	: NLightModelBase,
	  ICloneable, 
	  INRebindable,
	  INUserControlSupport
{
	/// <summary>
	/// Not serialized. UpdateBackpointers only stores the parent here and passes nothing on to the
	/// light sources.
	/// </summary>
	[NonSerialized]	internal INRebindableParent m_Parent;

	public NLightModel()
	{
		// The base field gets an NLightSourceCollection, which is the type the LightSources getter
		// casts it back to.
		m_LightSourceCollection = new NLightSourceCollection();
	}

	// ICloneable
	public object Clone()
	{
		NLightModel lightModel = new NLightModel();
		lightModel.InitFromLightModel(this);
		// The clone is linked to the same parent as this model.
		lightModel.UpdateBackpointers(m_Parent);
		return lightModel;
	}

	// INRebindable
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void UpdateBackpointers(INRebindableParent parent)
	{
		m_Parent = parent;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ClearBackpointers()
	{
		m_Parent = null;		
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void CreateNonSerializedObjects()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public INRebindableParent GetParent()
	{
		return m_Parent;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void SetParent(INRebindableParent parent)
	{
		m_Parent = parent;
	}

	// INUserControlSupport
	[EditorBrowsable(EditorBrowsableState.Never)]
	public NUserControlBase GetUserControl()
	{
		NGraphicsDeviceBase device = null;

		if (m_Parent != null)
		{
			INBaseControl baseControl = m_Parent.ConvertTo(typeof(INBaseControl)) as INBaseControl;
			if (baseControl != null)
				device = baseControl.CreatePreviewDevice();
		}
		// Without a control that supplies one, the preview uses the GDI preview scene, as the
		// frame editor does.
		if (device == null)
			device = new ZenlaRen.Graphics2D.NPreviewSceneGDI();
	
		return new NLightModelEditorUC(device);
	}

	// properties
	[Category("General"),
	Description("Represents the collection of light sources that are applied to the scene.")]
	public NLightSourceCollection LightSources 
	{
		get 
		{
			return (NLightSourceCollection) m_LightSourceCollection;
		}
		set 
		{
			m_LightSourceCollection = value;
		}
	}

	[Category("General"),
	Description("Enables/disables the lighting effects."), 
	DefaultValue(true)]
	public bool EnableLighting 
	{
		get 
		{
			return m_bEnableLighting;
		}
		set 
		{
			m_bEnableLighting = value;
		}
	}

	[Category("General"),
	Description("Enables/disables local viewpoint lighting. The local viewpoint lighting controls the way OpenGL calculates specular reflection angles."), 
	DefaultValue(false)]
	public bool LocalViewpointLighting 
	{
		get 
		{
			return m_bLocalViewpointLighting;
		}
		set 
		{
			m_bLocalViewpointLighting = value;
		}
	}

	[Category("General"),
	Description("Specifies the color of the global ambient light.")]
	public Color GlobalAmbientLight 
	{
		get 
		{
			return m_GlobalAmbientLight.Color;
		}
		set 
		{
			m_GlobalAmbientLight.Color = value;
		}
	}

	// methods
	public void InitFromLightModel(NLightModel lightModel)
	{
		// The collection is cloned through ICloneable and cast back, so the clone must be an
		// NLightSourceCollection or the cast throws.
		ICloneable iCollection = lightModel.m_LightSourceCollection;

		m_LightSourceCollection		= (NLightSourceCollection) iCollection.Clone();
		m_bLocalViewpointLighting	= lightModel.m_bLocalViewpointLighting;
		m_bEnableLighting			= lightModel.m_bEnableLighting;
		m_GlobalAmbientLight		= lightModel.m_GlobalAmbientLight;
	}

	public bool ShowEditor()
	{
		// WinForms uses Location only when StartPosition is Manual, so the (0, 0) point has no
		// effect with WindowsDefaultLocation.
		return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
	}

	public bool ShowEditor(FormStartPosition startPosition, Point location)
	{
		NObjectForm form = new NObjectForm(true);
		// MemberwiseClone is shallow, so the form's input refers to this model's light source
		// collection object. On OK, InitFromLightModel gives this model a clone of the output's
		// collection.
		form.m_ObjectIn = (NLightModel)MemberwiseClone();
		form.StartPosition = startPosition;
		form.Location = location;
		DialogResult result = form.ShowDialog();

		if (result == DialogResult.Cancel)
			return false;

		InitFromLightModel((NLightModel)form.m_ObjectOut);
		
		return true;
	}

	protected override NLightSourceBase CreateLightSource()
	{
		// Makes the base class create NLightSource instances wherever it needs a new light source.
		return new NLightSource();
	}
}

} // namespace
