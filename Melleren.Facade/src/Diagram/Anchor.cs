using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ZenlaRen.Diagram;

namespace Melleren.Facade.Diagram
{
	/// <summary>
	/// Connection point on a symbol; its parent, index, offsets and alignment are stored as text on
	/// its own shape so it can be rebuilt on load.
	/// </summary>
	public class Anchor
	{
		// field member
		NDocument m_PlantDoc;
		NShapeNode m_ShapeNode;

		Guid parentGuid;
		AnchorAlignment m_Alignment;

		internal const string TextPrefix = "A";

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="nDoc">Zeiger auf das Diagram mit dem das Shape verknüpft ist</param>
		/// <param name="parentGuid">Guid des Parents auf den der Anker gehört</param>
		/// <param name="rect">Rectangle für den Ankerpunkt</param>
		/// <param name="alignment">Ausrichtung der Ankerpunkts</param>
		/// <param name="xOffset">Offset zur X-Achse</param>
		/// <param name="yOffset">Offset zur Y-Achse</param>
		/// <param name="index">Index des Ankerpunkt. Wird verwendet um die Ankerpunkt</param>
		/// <param name="visible">True falls der Anker sichtbar, Falso falls der Anker nicht sichtbar</param>
		internal Anchor(NDocument nDoc, Guid parentGuid, RectangleF rect, AnchorAlignment alignment, 
			Single xOffset, Single yOffset, Int32 index, Boolean visible)
		{
			m_PlantDoc = nDoc;

			// Store values
			this.parentGuid = parentGuid;
			this.XOffset = xOffset;
			this.YOffset = yOffset;
			this.Index = index;

			// create shape
			m_ShapeNode = nDoc.Nodes.AddShape(ShapeStyle.Rectangle, rect);
			m_ShapeNode.Connectable = true;
			InitShapeNode(visible);

			// set appearance
			this.Alignment = alignment;

			// TextBox
			UpdateTextBox();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="nDoc">Zeiger auf das Diagram mit dem das Shape verknüpft ist</param>
		/// <param name="node">Shape auf der Oberfläche auf dem das Shape ausgerichtet ist.</param>
		/// <param name="propText">String mit den Ankerpunkteigenschaften</param>
		/// <param name="index">Index des Ankerpunkt. Wird verwendet um die Ankerpunkt</param>
		/// <param name="visible">True falls der Anker sichtbar, Falso falls der Anker nicht sichtbar</param>
		internal Anchor(NDocument nDoc, NShapeNode node, String propText, Int32 index, Boolean visible)
		{
			m_PlantDoc = nDoc;
			this.Index = index;
			m_ShapeNode = node;

			// init values
			m_ShapeNode.Connectable = true;
			// Properties come from text before the shape is set up, because Alignment also sets
			// the movable axes.
			InitPropertiesFromText(propText);
			InitShapeNode(visible);
		}

		private void InitPropertiesFromText(string text)
		{
			AnchorAlignment align; ;
			ParseProperties(text, out parentGuid, out Index, out XOffset, out YOffset, out align);
			this.Alignment = align;
		}

		/// <summary>
		/// Prüft ob der Text ein Ankerpunkt ist.
		/// </summary>
		/// <param name="propText">zu prüfender Text</param>
		/// <returns>True falls der String ein Ankerpunkt ist. Sonst false</returns>
		internal static bool IsAnchorShapePropertyText(String propText)
		{
			// Only the prefix is checked first; any parse failure on the remaining fields means
			// the text is not an anchor.
			if (propText.StartsWith(TextPrefix))
			{
				try
				{
					Guid id;
					Int32 intId;
					Single x;
					Single y;
					AnchorAlignment align;
					ParseProperties(propText, out id, out intId, out x, out y, out align);
					return true;
				}
				catch
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		private static void ParseProperties(string text, out Guid id, out int idx, out float x, out float y, out AnchorAlignment align)
		{
			// Expected form: prefix|guid|index|x|y|alignment; fewer parts or bad values throw.
			string[] parts = text.Split('|');

			// prüfe text ist anchor-text
			if (!parts[0].StartsWith(TextPrefix))
			{
				throw new ArgumentException("Der Text beginnt nicht mit dem gültigen Prefix für Ankerpunkte", "text");
			}

			id = new Guid(parts[1]);
			idx = Int32.Parse(parts[2]);
			// Offsets use the invariant culture so stored text reads the same under every locale,
			// matching UpdateTextBox.
			x = Single.Parse(parts[3], CultureInfo.InvariantCulture);
			y = Single.Parse(parts[4], CultureInfo.InvariantCulture);
			align = (AnchorAlignment)Enum.Parse(typeof(AnchorAlignment), parts[5]);
		}

		/// <summary>
		/// Aktualisiert den in der TextBox hinterlegten Wert mit den Eigenschaften
		/// </summary>
		internal void UpdateTextBox()
		{
			// Must stay in the field order ParseProperties reads back.
			string shapeText = string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}|{5}",
				TextPrefix, parentGuid, Index, XOffset, YOffset, Alignment);
			DiagramNode.SetShapePropertyText(m_ShapeNode, shapeText);
		}

		/// <summary>
		/// Definiert die Werte für die gerade erzeugte Bearbeitung des Ankerpunktes
		/// </summary>
		private void InitShapeNode(bool visible)
		{
			m_ShapeNode.XSizeable = false;
			m_ShapeNode.YSizeable = false;
			m_ShapeNode.Selectable = false;
			m_ShapeNode.FillEffect.SetSolidColor(Color.Blue);
			// Fully transparent fill, so only the border shows and only when visible.
			m_ShapeNode.FillEffect.SetTransparencyPercent(100);
			if (visible)
				m_ShapeNode.Border.Width = 1;
			else
				m_ShapeNode.Border.Width = 0;
			m_ShapeNode.InteractiveAppearance.HoverFillEffect.SetSolidColor(Color.Red);
		}

		#region Properties

		/// <summary>
		/// Liefert den Anker
		/// </summary>
		public NShapeNode ShapeNode
		{
			get
			{
				return m_ShapeNode;
			}
		}

		/// <summary>
		/// Liefert/Bestimmt die Guid Shapes zu dem der Anchor gehört
		/// </summary>
		public Guid ShapeGuid
		{
			get
			{
				return m_ShapeNode.UID;
			}
		}

		/// <summary>
		/// Ausrichtung (Oben, Rechts, Unten, Links) des Ankers
		/// </summary>
		public AnchorAlignment Alignment
		{
			get
			{
				return m_Alignment;
			}
			set
			{
				m_Alignment = value;

				// Top and bottom anchors slide only horizontally, left and right only vertically,
				// keeping them on their edge; unaligned anchors move freely.
				switch(m_Alignment)
				{
					case AnchorAlignment.Top:
					case AnchorAlignment.Bottom:
						m_ShapeNode.XMoveable = true;
						m_ShapeNode.YMoveable = false;
						break;
					case AnchorAlignment.Right:
					case AnchorAlignment.Left:
						m_ShapeNode.XMoveable = false;
						m_ShapeNode.YMoveable = true;
						break;
					case AnchorAlignment.NotAligned:
						m_ShapeNode.XMoveable = true;
						m_ShapeNode.YMoveable = true;
						break;
				}
			}
		}

		/// <summary>
		/// X-Offset des Ankers
		/// </summary>
		public Single XOffset;

		/// <summary>
		/// Y-Offset des Ankers
		/// </summary>
		public Single YOffset;

		/// <summary>
		/// Interner Index des Ankers auf den Shape.
		/// </summary>
		public Int32 Index;

		/// <summary>
		/// Bestimmt ob der Anker Sichtbar ist (Border > 0)
		/// </summary>
		public Boolean Visible
		{
			get
			{
				// Visibility is held only as the border width, nowhere else.
				return (m_ShapeNode.Border.Width > 0);
			}
			set
			{
				m_ShapeNode.Border.Width = ((value) ? 1 : 0);
			}
		}

		#endregion Properties
	}

	/// <summary>
	/// Alle Achsor nach geordnet hinzugefügt.
	/// </summary>
	class AnchorDictionary : Dictionary<Guid, Anchor>
	{
		/// <summary>
		/// Ctor
		/// </summary>
		public AnchorDictionary()
		{
		}
	}
}
