/*
 * Stores the interactivity settings of one chart element: a URL, whether that URL opens in a new
 * window, a tooltip, custom image-map area attributes and a cursor type, all starting empty or at
 * their defaults. The Get* methods take an nID argument but never read it, so every ID gets the
 * same stored values, and GetCursor turns the stored CursorType into a Windows Forms cursor. The
 * owning element is reached through a callback that UpdateBackpointers obtains by converting the
 * parent to INInteractivityCallback. Until that call, GetChartElement and GetObjectDescription
 * report ChartElement.Unknown. Clone copies only the five settings, so the copy has no parent or
 * callback and draws a new unique number.
 */
namespace ZenlaRen.Standard
{
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

/// <summary>
///  NInteractivity holds the interactivity associated with every element that part of a chart.
/// </summary>
/// <remarks>
/// </remarks>
/// 

[TypeConverter(typeof(NBrowseablePropertyConverter))]
[ClassInterface(ClassInterfaceType.AutoDual)]
[Serializable]
public class NInteractivity : INObjectEventSink, ICloneable, INRebindable
{
	// Data members
	protected						string					m_sURL;					// The URL associated with chart element
	protected						string					m_sTooltip;				// The tooltip displayed when mouse enter a chart element's area
	protected						string					m_sCustomMapAreaAttributes;
	protected						CursorType				m_nCursorType;			// The cursor depicted when using a chart element
	protected						bool					m_bOpenInNewWindow;		// Indicates whether the URL is to be loaded in a new browser window

	/// <summary>
	/// Not serialized, so both back-pointers are null after deserialization until
	/// UpdateBackpointers runs again.
	/// </summary>
	[NonSerialized]	protected		INRebindableParent		m_Parent;
	[NonSerialized]	protected		INInteractivityCallback m_pInteractivityCallback;
	/// <summary>
	/// Taken once from NUniqueNumberCounter in the constructor and never reassigned. It is
	/// serialized, so a deserialized object keeps the number it was saved with.
	/// InitFromInteractivity does not copy it.
	/// </summary>
	private							int						m_nUniqueNumber;

	//Construction
	public NInteractivity()
	{
		m_nUniqueNumber = NUniqueNumberCounter.GetNextUniqueNumber();

		// Initialize the member variables
		m_sURL = "";
		m_sTooltip = "";
		m_sCustomMapAreaAttributes = "";
		m_nCursorType = CursorType.Default;
		m_bOpenInNewWindow = false;
	}


	//Methods
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool		GetChangeCursor(int nID)
	{
		// Any cursor type other than Default counts as a cursor change.
		return m_nCursorType != CursorType.Default;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual int		GetCursorType(int nID)
	{
		// Returns the underlying integer of the enum value, not a Cursor object.
		return (int) m_nCursorType;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual bool		GetOpenInNewWindow(int nID)
	{
		return m_bOpenInNewWindow;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual string	GetTooltipText(int nID)
	{
		return m_sTooltip;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual string	GetURL(int nID)
	{
		return m_sURL;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual string   GetCustomMapAreaAttributes(int nID)
	{
		return m_sCustomMapAreaAttributes;
	}



	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual Cursor	GetCursor(int nID)
	{
		// Each CursorType member maps to the Cursors property of the same name. A value outside
		// the listed members, for example an out-of-range integer cast to CursorType, falls
		// through to Cursors.Default.
		switch (m_nCursorType)
		{
			case CursorType.Default:
				return Cursors.Default;
			case CursorType.AppStarting:
				return Cursors.AppStarting;
			case CursorType.Arrow:
				return Cursors.Arrow;
			case CursorType.Cross:
				return Cursors.Cross;
			case CursorType.Hand:
				return Cursors.Hand;
			case CursorType.Help:
				return Cursors.Help;
			case CursorType.HSplit:
				return Cursors.HSplit;
			case CursorType.IBeam:
				return Cursors.IBeam;
			case CursorType.No:
				return Cursors.No;
			case CursorType.NoMove2D:
				return Cursors.NoMove2D;
			case CursorType.NoMoveHoriz:
				return Cursors.NoMoveHoriz;
			case CursorType.NoMoveVert:
				return Cursors.NoMoveVert;
			case CursorType.PanEast:
				return Cursors.PanEast;
			case CursorType.PanNE:
				return Cursors.PanNE;
			case CursorType.PanNorth:
				return Cursors.PanNorth;
			case CursorType.PanNW:
				return Cursors.PanNW;
			case CursorType.PanSE:
				return Cursors.PanSE;
			case CursorType.PanSouth:
				return Cursors.PanSouth;
			case CursorType.PanSW:
				return Cursors.PanSW;
			case CursorType.PanWest:
				return Cursors.PanWest;
			case CursorType.SizeAll:
				return Cursors.SizeAll;
			case CursorType.SizeNESW:
				return Cursors.SizeNESW;
			case CursorType.SizeNS:
				return Cursors.SizeNS;
			case CursorType.SizeNWSE:
				return Cursors.SizeNWSE;
			case CursorType.SizeWE:
				return Cursors.SizeWE;
			case CursorType.UpArrow:
				return Cursors.UpArrow;
			case CursorType.VSplit:
				return Cursors.VSplit;
			case CursorType.WaitCursor:
				return Cursors.WaitCursor;
			default:
				return Cursors.Default;
		}
	}


	/// <summary>
	///		Get the chart element associated with the interactivity. This is usually
	///		the chart element that the interactivity is a member of.
	/// </summary>
	public virtual ChartElement GetChartElement()
	{
		// The callback is null before UpdateBackpointers has run, including right after
		// deserialization, so the element cannot be identified yet.
		if (m_pInteractivityCallback == null)
		{
			return ChartElement.Unknown;
		}
		return m_pInteractivityCallback.GetChartElement();
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void		GetObjectDescription(int nID, ref NObjectDescription objectDescription)
	{
		// Here only m_nChartElement is written; every other field of objectDescription keeps
		// whatever the caller passed in.
		if (m_pInteractivityCallback == null)
		{
			objectDescription.m_nChartElement = ChartElement.Unknown;
			return;
		}
		m_pInteractivityCallback.GetObjectDescription(nID, ref objectDescription);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual int		GetUniqueNumber()
	{
		return m_nUniqueNumber;
	}

	public object Clone()
	{
		// The new object draws its own unique number in the constructor, and InitFromInteractivity
		// then copies the five settings. Parent and callback are not carried over.
		NInteractivity interC = new NInteractivity();
		interC.InitFromInteractivity(this);
		return interC;
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void UpdateBackpointers(INRebindableParent parent)
	{
		m_Parent = parent;
		// parent must not be null, because ConvertTo is called on it. A null result from ConvertTo
		// leaves the callback null, and GetChartElement then falls back to Unknown.
		m_pInteractivityCallback = (INInteractivityCallback) parent.ConvertTo(typeof(INInteractivityCallback));
		NReflectorReplicator replicator = new NReflectorReplicator();
		// The replicator receives the same outer parent, whereas NLabel passes itself to the
		// replicator.
		replicator.UpdateBackpointers(this, parent);
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void ClearBackpointers()
	{
		m_Parent = null;
		NReflectorReplicator replicator = new NReflectorReplicator();
		replicator.ClearBackpointers(this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void CreateNonSerializedObjects()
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

	[Category("General")]
	[Description("The cursor type when the mouse is over the object.")]
	public CursorType CursorType
	{
		get
		{
			return m_nCursorType;
		}
		set
		{
			m_nCursorType = value;
		}
	}

	[Category("General")]
	[Description("The tooltip of the object when the mouse passes over it.")]
	public string Tooltip
	{
		get
		{
			return m_sTooltip;
		}
		set
		{
			m_sTooltip = value;
		}
	}
	
	[Category("General")]
	[Description("The URL to redirect the browser to when the user clicks on the object.")]
	public string URL
	{
		get
		{
			return m_sURL;
		}
		set
		{
			m_sURL = value;
		}
	}

	[Category("General")]
	[Description("Whether or not to open a new window to show the specified URL Page.")]
	public bool OpenInNewWindow
	{
		get
		{
			return m_bOpenInNewWindow;
		}
		set
		{
			m_bOpenInNewWindow = value;
		}
	}


	[Category("General")]
	[Description("A custom script to be injected in the mouse move event when the component is generating an image map response.")]
	public string CustomMapAreaAttributes
	{
		get
		{
			return m_sCustomMapAreaAttributes;
		}
		set
		{
			m_sCustomMapAreaAttributes = value;
		}
	}

	/// <summary>
	/// Copies the URL, tooltip, cursor type, new-window flag and map-area attributes. This object's
	/// own unique number, parent and callback stay as they were.
	/// </summary>
	public void InitFromInteractivity(NInteractivity interactivity)
	{
		m_sURL = interactivity.m_sURL;
		m_sTooltip = interactivity.m_sTooltip;
		m_nCursorType = interactivity.m_nCursorType;
		m_bOpenInNewWindow	= interactivity.m_bOpenInNewWindow;
		m_sCustomMapAreaAttributes = interactivity.m_sCustomMapAreaAttributes;
	}
}

} // namespace
