/*
 * Represents one positioned text label. It holds the text, two margins given as percentages of the
 * camera surface, an NText for font, alignment and backplane, and an NInteractivity for tooltip,
 * URL and cursor. Render2D and Render turn the margins into pixel positions, register the
 * interactivity as the device's event sink and then let NText draw the text. As an
 * INRebindableParent the label answers type lookups for its members and passes any type it does
 * not match up to its own parent. As an INInteractivityCallback it identifies itself by its index
 * in the containing NRebindableArrayList. InitAsHeader and InitAsFooter preset the layouts that
 * NLabelCollection uses for headers and footers.
 */
namespace ZenlaRen.Standard
{
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;

using ZenlaRen.Utility;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;

/// <summary>
/// The atomic unit that holds label data. A label in ZenlaRen is a piece of text that contains attributes 
///	such as margins, interactivity and text attributes (font, alignment ...). 
/// </summary>
/// <remarks>
/// </remarks>

[ClassInterface(ClassInterfaceType.AutoDual)]
[Serializable]
public class NLabel : ICloneable, INInteractivityCallback, INRebindable, INRebindableParent
{
	// Data members
	protected	 	float					m_fHorizontalMargin;
	/// <summary>
	/// Both margins are percentages of the camera surface: 0 maps to the first pixel and 100 to the
	/// last, as Render2D shows.
	/// </summary>
	protected		float					m_fVerticalMargin;
	
	protected		string					m_sText;
	
	protected		NText					m_TextProps;
	protected		NInteractivity			m_Interactivity;

	/// <summary>
	/// Not serialized, so it stays null after deserialization until UpdateBackpointers or SetParent
	/// is called.
	/// </summary>
	[NonSerialized]
	protected		INRebindableParent		m_Parent;


	// Construction
	public NLabel()
	{
		// Init does not touch the text, so both constructors assign it after Init returns.
		Init();
		m_sText = "";
	}
	public NLabel(string text)
	{
		Init();
		m_sText = text;
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Init()
	{
		// Both margins default to 50, the middle of the surface, which matches the
		// DefaultValue(50f) on the margin properties.
		m_fHorizontalMargin	= 50;
		m_fVerticalMargin	= 50;

		m_TextProps = new NText();
		// The backplane is inflated by 6 in each dimension around the text and is visible by
		// default.
		m_TextProps.Backplane.Inflate = new SizeF(6, 6);
		m_TextProps.Backplane.Visible = true;
		m_TextProps.Font = new Font("Arial", 12);
		

		m_Interactivity = new NInteractivity();
	}

	// INRebindable
	public object Clone()
	{
		// The copy is made by NReflectorReplicator and is then relinked to this label's parent, so
		// it can reach the same ancestors.
		NLabel label = (NLabel) (new NReflectorReplicator()).Replicate(this);
		label.UpdateBackpointers(m_Parent);
		return label;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool CanConvertTo(Type parentType)
	{
		// A lookup matches this label first and is then delegated up the parent chain. With no
		// match and no parent the answer is false.
		if (parentType.IsInstanceOfType(this))
			return true;

		else if (m_Parent != null && m_Parent.CanConvertTo(parentType))
			return true;

		return false;
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual object ConvertTo(Type parentType)
	{
		// Mirrors CanConvertTo: it returns this label, otherwise whatever the parent returns for a
		// type the parent accepts, otherwise null.
		if (parentType.IsInstanceOfType(this))
			return this;

		else if (m_Parent != null && m_Parent.CanConvertTo(parentType))
			return m_Parent.ConvertTo(parentType);

		return null;
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void UpdateBackpointers(INRebindableParent parent)
	{
		m_Parent = parent;
		NReflectorReplicator replicator = new NReflectorReplicator();
		// The label itself is handed to the replicator as the parent, not the outer parent. A
		// member NInteractivity that converts this parent to INInteractivityCallback gets the
		// label back, because ConvertTo returns this for interfaces the label implements.
		replicator.UpdateBackpointers(this, this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ClearBackpointers()
	{
		m_Parent = null;
		NReflectorReplicator replicator = new NReflectorReplicator();
		replicator.ClearBackpointers(this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void CreateNonSerializedObjects()
	{
		NReflectorReplicator replicator = new NReflectorReplicator();
		replicator.CreateNonSerializedObjects(this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual INRebindableParent GetParent()
	{
		return m_Parent;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void SetParent(INRebindableParent parent)
	{
		m_Parent = parent;
	}

	// INInteractivityCallback
	[EditorBrowsable(EditorBrowsableState.Never)]
	public string	GetEventDescription(int nID)
	{
		// A label without a parent returns an empty description.
		if (m_Parent == null)
			return "";

		NRebindableArrayList rebCol = m_Parent as NRebindableArrayList;
		StringBuilder strBuilder = new StringBuilder();
		
		strBuilder.Append("<Label> <parameter value = \"");
		// The parameter value is the label's position in the parent list, so the third label gives
		// value "2". LastIndexOf reports the last position if the same label appears in the list
		// twice.
		strBuilder.AppendFormat("{0:}", rebCol.LastIndexOf(this));
		strBuilder.Append("\"/>\t</Label>");
		return strBuilder.ToString();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public ChartElement	GetChartElement()
	{
		return ChartElement.Label;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void		GetObjectDescription(int nID, ref NObjectDescription objectDescription)
	{		
		// Outside an NRebindableArrayList the label reports Unknown with no object and no indices.
		// Inside one, the single index gives its position in that list, using the last occurrence
		// as above.
		NRebindableArrayList rebCol = m_Parent as NRebindableArrayList;
		if (rebCol == null)
		{
			objectDescription.m_Object = null;
			objectDescription.m_nChartElement = ChartElement.Unknown;
			objectDescription.m_arrIndices = null;
		}
		else
		{
			objectDescription.m_Object = this;
			objectDescription.m_nChartElement = ChartElement.Label;
			objectDescription.m_arrIndices = new int[1];
			objectDescription.m_arrIndices[0] = rebCol.LastIndexOf(this);
		}
	}

	
	// Properties
	[Category("Text"), DescriptionAttribute("The text displayed by the label")]
	public string Text 
	{
		get 
		{
			return m_sText;
		}
		set 
		{
			m_sText = value;
		}
	}

	[Category("Position"), DescriptionAttribute("The horizontal position (or origin point) of the label object"),DefaultValue(50f)]
	public float HorizontalMargin 
	{
		get 
		{
			return m_fHorizontalMargin;
		}
		set 
		{
			m_fHorizontalMargin = value;
		}
	}

	[Category("Position"), DescriptionAttribute("The vertical position (or origin point) of the label object"), DefaultValue(50f)]
	public float VerticalMargin
	{
		get 
		{
			return m_fVerticalMargin;
		}
		set 
		{
			m_fVerticalMargin = value;
		}
	}

	[Category("Text"), DescriptionAttribute("Gives you access to the NText applied on the label's text")]
	public NText TextProps 
	{
		get 
		{
			return m_TextProps;
		}
		set 
		{
			m_TextProps = value;
		}
	}

	[Category("Attributes"), DescriptionAttribute("Gives you access to the NInteractivity object associated with the label")]
	public NInteractivity Interactivity
	{
		get 
		{
			return m_Interactivity;
		}
		set 
		{
			m_Interactivity = value;
		}
	}

	// Methods
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Render2D(NGraphicsDeviceBase device)
	{
		// Margins map to pixels as margin * (size - 1) / 100. On a surface 401 pixels wide, a
		// margin of 50 gives 50 * 400 / 100 = 200, the middle pixel.
		Size frameSize = device.CameraSurfaceDimensions;
		PointF position = new PointF(
			m_fHorizontalMargin * ((float)(frameSize.Width - 1)/100),
			m_fVerticalMargin * ((float)(frameSize.Height - 1)/100));
		// The event sink is set before NText draws, with 0 as the label's ID.
		device.SetEventSink(m_Interactivity, 
							0);
		m_TextProps.Render2D (device, position, m_sText);
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Render(NGraphicsDeviceBase device)
	{
		NVector position;
		position.x=0;
		position.y=0;
		position.z=0;
		Size frameSize = device.CameraSurfaceDimensions;
		position.x = m_fHorizontalMargin * ((float)(frameSize.Width - 1)/100);
		position.y = m_fVerticalMargin * ((float)(frameSize.Height - 1)/100);
		// x and y use the same percentage mapping as Render2D, and z is fixed at 0.001.
		position.z = 0.001f;
		device.SetEventSink(m_Interactivity, 0);
		m_TextProps.Render (device, null, position, m_sText);
	}

	internal void InitAsHeader()
	{
		m_TextProps.VertAlign = VertAlign.Near;
		// Places the header at 6 percent of the height and 50 percent of the width, with near
		// vertical and centered horizontal alignment, in bold 12-point Arial.
		m_fVerticalMargin = 6;
		m_TextProps.HorzAlign = HorzAlign.Center;
		m_fHorizontalMargin = 50;
		m_TextProps.Font = new Font("Arial", 12, FontStyle.Bold);
	}

	internal void InitAsFooter()
	{
		m_TextProps.VertAlign = VertAlign.Far;
		// Mirrors the header: 100 - 6 = 94 percent of the height with far vertical alignment,
		// keeping the same centering and font.
		m_fVerticalMargin = 100 - 6;
		m_TextProps.HorzAlign = HorzAlign.Center;
		m_fHorizontalMargin = 50;
		m_TextProps.Font = new Font("Arial", 12, FontStyle.Bold);
	}
}

} // namespace
