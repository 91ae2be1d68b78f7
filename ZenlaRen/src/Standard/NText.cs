using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.History;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// NText extends NTextBase (font, format, fill, shadow, border and backplane of a text) with
	/// properties, the history mechanism, rendering and measuring through the device's text
	/// renderer, and ShowEditor.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	[TypeConverter(typeof(NBrowseablePropertyConverter))]
	public class NText : NTextBase, INRebindable, ISerializable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NNestedObjectHistoryStubHolder m_HistoryStubHolder = null;
		[NonSerialized][EditorBrowsable(EditorBrowsableState.Never)]
		protected INRebindableParent m_Parent = null;

		/// <summary>
		/// Black Arial 9 text, centred, with no shadow, no border and an invisible backplane.
		/// </summary>
		public NText() : base()
		{
			m_FillEffect = new NFillEffect(Color.Black);
			m_Shadow = new NShadow();
			m_Border = new NLineProperties(0, Color.Black);
			m_Backplane = new NBackplane();
		}

		#region Serialization
		/// <summary>
		/// System.Drawing.StringFormat cannot be serialized, so the text is written field by field
		/// with the string format replaced by its alignment, line alignment, flags and trimming.
		/// </summary>
		protected NText(SerializationInfo info, StreamingContext context) : base()
		{
			foreach (FieldInfo field in GetSerializedFields())
			{
				field.SetValue(this, info.GetValue(field.DeclaringType.Name + "." + field.Name, field.FieldType));
			}
			m_StringFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
			m_StringFormat.Alignment = (StringAlignment)info.GetInt32("StringFormat.Alignment");
			m_StringFormat.LineAlignment = (StringAlignment)info.GetInt32("StringFormat.LineAlignment");
			m_StringFormat.FormatFlags = (StringFormatFlags)info.GetInt32("StringFormat.FormatFlags");
			m_StringFormat.Trimming = (StringTrimming)info.GetInt32("StringFormat.Trimming");
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			foreach (FieldInfo field in GetSerializedFields())
			{
				info.AddValue(field.DeclaringType.Name + "." + field.Name, field.GetValue(this), field.FieldType);
			}
			info.AddValue("StringFormat.Alignment", (int)m_StringFormat.Alignment);
			info.AddValue("StringFormat.LineAlignment", (int)m_StringFormat.LineAlignment);
			info.AddValue("StringFormat.FormatFlags", (int)m_StringFormat.FormatFlags);
			info.AddValue("StringFormat.Trimming", (int)m_StringFormat.Trimming);
		}

		/// <summary>
		/// The instance fields of this class and its bases that are serialized, without the
		/// string format.
		/// </summary>
		private FieldInfo[] GetSerializedFields()
		{
			System.Collections.ArrayList fields = new System.Collections.ArrayList();
			for (Type type = GetType(); type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.Name == "m_StringFormat")
						continue;
					fields.Add(field);
				}
			}
			return (FieldInfo[])fields.ToArray(typeof(FieldInfo));
		}
		#endregion

		#region Properties
		[Category("Text"), Description("The font of the text.")]
		public Font Font
		{
			get { return m_Font; }
			set
			{
				RecordField("m_Font");
				m_Font = value;
				m_nFastKey = 0;
			}
		}

		[Category("Text"), Description("Plain text or XML formatted text.")]
		public TextType TextType
		{
			get { return m_nTextType; }
			set
			{
				RecordField("m_nTextType");
				m_nTextType = value;
				m_nFastKey = 0;
			}
		}

		[Category("Alignment"), Description("The horizontal alignment of the text.")]
		public HorzAlign HorzAlign
		{
			get
			{
				switch (m_StringFormat.Alignment)
				{
					case StringAlignment.Near:
						return HorzAlign.Left;
					case StringAlignment.Far:
						return HorzAlign.Right;
					default:
						return HorzAlign.Center;
				}
			}
			set
			{
				RecordField("m_StringFormat");
				m_StringFormat = (StringFormat)m_StringFormat.Clone();
				switch (value)
				{
					case HorzAlign.Left:
						m_StringFormat.Alignment = StringAlignment.Near;
						break;
					case HorzAlign.Right:
						m_StringFormat.Alignment = StringAlignment.Far;
						break;
					default:
						m_StringFormat.Alignment = StringAlignment.Center;
						break;
				}
				m_nFastKey = 0;
			}
		}

		[Category("Alignment"), Description("The vertical alignment of the text.")]
		public VertAlign VertAlign
		{
			get
			{
				switch (m_StringFormat.LineAlignment)
				{
					case StringAlignment.Near:
						return VertAlign.Top;
					case StringAlignment.Far:
						return VertAlign.Bottom;
					default:
						return VertAlign.Center;
				}
			}
			set
			{
				RecordField("m_StringFormat");
				m_StringFormat = (StringFormat)m_StringFormat.Clone();
				switch (value)
				{
					case VertAlign.Top:
						m_StringFormat.LineAlignment = StringAlignment.Near;
						break;
					case VertAlign.Bottom:
						m_StringFormat.LineAlignment = StringAlignment.Far;
						break;
					default:
						m_StringFormat.LineAlignment = StringAlignment.Center;
						break;
				}
				m_nFastKey = 0;
			}
		}

		[Category("Position"), Description("The offset of the text from its position, in pixels.")]
		public PointF Offset
		{
			get { return m_Offset; }
			set
			{
				RecordField("m_Offset");
				m_Offset = value;
			}
		}

		[Category("Position"), Description("The rotation angle of the text in degrees.")]
		public float Orientation
		{
			get { return m_fOrientation; }
			set
			{
				RecordField("m_fOrientation");
				m_fOrientation = value;
			}
		}

		[Category("Appearance"), Description("The fill of the text.")]
		public NFillEffect FillEffect
		{
			get { return (NFillEffect)m_FillEffect; }
			set
			{
				RecordField("m_FillEffect");
				m_FillEffect = value;
				m_nFastKey = 0;
			}
		}

		[Category("Appearance"), Description("The shadow of the text.")]
		public NShadow Shadow
		{
			get { return (NShadow)m_Shadow; }
			set
			{
				RecordField("m_Shadow");
				m_Shadow = value;
				m_nFastKey = 0;
			}
		}

		[Category("Appearance"), Description("The outline of the text; width 0 draws none.")]
		public NLineProperties Border
		{
			get { return (NLineProperties)m_Border; }
			set
			{
				RecordField("m_Border");
				m_Border = value;
				m_nFastKey = 0;
			}
		}

		[Category("Appearance"), Description("The plate drawn behind the text.")]
		public NBackplane Backplane
		{
			get { return (NBackplane)m_Backplane; }
			set
			{
				RecordField("m_Backplane");
				m_Backplane = value;
			}
		}

		[Category("Text"), Description("Replaces each tab with TabSizeInSpaces spaces.")]
		public bool ReplaceTabsWithSpaces
		{
			get { return m_bReplaceTabsWithSpaces; }
			set
			{
				RecordField("m_bReplaceTabsWithSpaces");
				m_bReplaceTabsWithSpaces = value;
			}
		}

		[Category("Text"), Description("The number of spaces a tab stands for.")]
		public int TabSizeInSpaces
		{
			get { return m_nTabSizeInSpaces; }
			set
			{
				RecordField("m_nTabSizeInSpaces");
				m_nTabSizeInSpaces = value;
			}
		}
		#endregion

		#region Rendering and measuring
		/// <summary>
		/// Draws the text anchored at a point; the alignment places it around the point.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Render2D(NGraphicsDeviceBase device, PointF ptPosition, string sText)
		{
			device.TextRenderer.Render(this, ptPosition, 0, sText);
		}

		/// <summary>
		/// Draws the text inside a rectangle; the alignment places it inside the rectangle.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Render2D(NGraphicsDeviceBase device, RectangleF rcPosition, string sText)
		{
			device.TextRenderer.Render(this, rcPosition, 0, sText);
		}

		/// <summary>
		/// Draws the text at a scene position; x and y are the point on the surface and z the
		/// depth. The transform is not used by the 2D devices.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Render(NGraphicsDeviceBase device, object transform, NVector position, string sText)
		{
			device.TextRenderer.Render(this, new PointF(position.x, position.y), position.z, sText);
		}

		/// <summary>
		/// The unrotated bounds the text and its backplane take when drawn anchored at a point
		/// (as Render2D with a point places them).
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF GetTextBounds(NGraphicsDeviceBase device, PointF ptPosition, string sText)
		{
			float fScale = device.Scale2DObjects;
			ptPosition = new PointF(ptPosition.X + m_Offset.X * fScale, ptPosition.Y + m_Offset.Y * fScale);

			SizeF szText = device.TextRenderer.MeasureString(this, sText);
			SizeF szInflate = m_Backplane.GetBackplaneInflate(device);
			SizeF szBounds = new SizeF(szText.Width + szInflate.Width, szText.Height + szInflate.Height);
			SizeF szOffset = GetBackplaneOffset(ref szBounds);

			return new RectangleF(ptPosition.X + szOffset.Width - szBounds.Width / 2,
				ptPosition.Y + szOffset.Height - szBounds.Height / 2,
				szBounds.Width, szBounds.Height);
		}

		/// <summary>
		/// The four corners of the text bounds (top left, top right, bottom right, bottom left),
		/// turned by the orientation about the anchor point as the renderer turns the text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PointF[] GetOutlinePoints(NGraphicsDeviceBase device, PointF ptPosition, string sText)
		{
			RectangleF rect = GetTextBounds(device, ptPosition, sText);
			PointF[] points = new PointF[]
			{
				new PointF(rect.Left, rect.Top),
				new PointF(rect.Right, rect.Top),
				new PointF(rect.Right, rect.Bottom),
				new PointF(rect.Left, rect.Bottom)
			};

			if (m_fOrientation != 0)
			{
				// The renderer rotates by the negated angle about the anchor point.
				double dAngle = -m_fOrientation * Math.PI / 180.0;
				float fCos = (float)Math.Cos(dAngle);
				float fSin = (float)Math.Sin(dAngle);
				for (int i = 0; i < points.Length; i++)
				{
					float dx = points[i].X - ptPosition.X;
					float dy = points[i].Y - ptPosition.Y;
					points[i] = new PointF(ptPosition.X + dx * fCos - dy * fSin, ptPosition.Y + dx * fSin + dy * fCos);
				}
			}
			return points;
		}

		/// <summary>
		/// The area a repaint of text drawn in rect must cover: the rectangle with the backplane,
		/// the text shadow and half the outline width.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF GetInvalidRect(RectangleF rect, NGraphicsDeviceBase device)
		{
			RectangleF rcInvalid = rect;
			if (m_Backplane.m_bVisible)
			{
				rcInvalid = m_Backplane.GetInvalidRect(rcInvalid, device);
			}
			if (m_Shadow.m_nType != ShadowType.None)
			{
				rcInvalid = RectangleF.Union(rcInvalid, m_Shadow.GetInvalidRect(rcInvalid, device));
			}
			float fHalfBorder = m_Border.m_nWidth / 2.0f + 1;
			rcInvalid.Inflate(fHalfBorder, fHalfBorder);
			return rcInvalid;
		}
		#endregion

		/// <summary>
		/// Makes this text look like another one (copies of all its parts), recorded as one state
		/// change.
		/// </summary>
		public void InitFromText(NText text)
		{
			if (text == null)
				return;

			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.RecordState();
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}

			NText copy = (NText)text.Clone();
			m_nTextType = copy.m_nTextType;
			m_Font = copy.m_Font;
			m_StringFormat = copy.m_StringFormat;
			m_fOrientation = copy.m_fOrientation;
			m_Offset = copy.m_Offset;
			m_FillEffect = copy.m_FillEffect;
			m_Shadow = copy.m_Shadow;
			m_Border = copy.m_Border;
			m_nTabSizeInSpaces = copy.m_nTabSizeInSpaces;
			m_bReplaceTabsWithSpaces = copy.m_bReplaceTabsWithSpaces;
			m_Backplane = copy.m_Backplane;
			m_bTextOverlapsImage = copy.m_bTextOverlapsImage;
			m_nFastKey = 0;

			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
		}

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
		}

		/// <summary>
		/// Edits a copy in the object editor; only OK copies the result back.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			NObjectForm of = new NObjectForm(true);
			of.m_ObjectIn = this;
			of.StartPosition = startPosition;
			of.Location = location;
			if (of.ShowDialog() == DialogResult.Cancel)
				return false;
			InitFromText((NText)of.m_ObjectOut);
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitHistoryStub(string[] pathFromHistoryTarget)
		{
			m_HistoryStubHolder = new NNestedObjectHistoryStubHolder();
			m_HistoryStubHolder.m_NestedObjectPath = (string[])pathFromHistoryTarget.Clone();
		}

		private void RecordField(string sFieldName)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.RecordField(sFieldName);
			}
		}

		#region INRebindable
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			if (m_HistoryStubHolder != null && parent != null)
			{
				m_HistoryStubHolder.RecreateStub(m_Parent);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			m_nFastKey = 0;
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
		#endregion
	}
}
