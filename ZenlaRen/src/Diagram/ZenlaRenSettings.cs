/*
 * Holds control-wide display settings (measurement unit, antialiasing, back color and trackers
 * style) and pushes changes to the owning NDocumentManager once UpdateBackpointers has bound it.
 * Public setters go through the Update methods. Each of these returns early when the value is
 * unchanged, stores the new value and then notifies the manager if one is bound. A unit change
 * re-syncs the documents, antialiasing and tracker style trigger a refresh, and the back color is
 * copied onto the diagram panel. Before binding, changes are only stored. NSettingsEditor lets a
 * property grid edit the whole settings object in a modal NObjectForm.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Control-level settings
	/// </summary>
	[ Serializable(), Editor(typeof(NSettingsEditor), typeof(UITypeEditor)) ]
	public class NSettings : ICloneable, INRebindable
	{
		internal MeasurementUnit	m_MeasurementUnit;
		internal bool				m_bUseAntialiasing;

		internal Color				m_BackColor;
		internal TrackersStyle		m_TrackersStyle;
		
		/// <summary>
		/// Not serialized, so a deserialized instance has no manager until UpdateBackpointers runs;
		/// until then the Update methods skip notification.
		/// </summary>
		[NonSerialized()] internal NDocumentManager	m_Manager;
		[NonSerialized()] internal INRebindableParent				m_Parent;
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NSettings()
		{
			m_bUseAntialiasing			= true;
			m_MeasurementUnit			= MeasurementUnit.Millimeter;

			m_BackColor					= SystemColors.Control;
			m_TrackersStyle				= Diagram.TrackersStyle.SlimGreen;
		}
		
		public object Clone()
		{
			// The replica is returned without calling UpdateBackpointers.
			return (NSettings)(new NReflectorReplicator()).Replicate(this);
		}

#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public INRebindableParent GetParent()
		{
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent	= parent;
			// m_Parent must be non-null here; the manager resolved here is the one every Update
			// method notifies.
			m_Manager	= (NDocumentManager) m_Parent.ConvertTo(typeof(NDocumentManager));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CreateNonSerializedObjects()
		{
		
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ClearBackpointers()
		{
			m_Manager	= null;
			m_Parent	= null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}

#endregion
		
#region Public Properties

		/// <summary>
		/// Specifies the measurement units, which are used in dimension calculation and
		/// all dimension dialogs.
		/// </summary>
		[Description("Gets or sets the current measurement units of the Diagram control."),
		Category("General"),
		 DefaultValue(MeasurementUnit.Millimeter)]
		public MeasurementUnit MeasurementUnit
		{
			get
			{
				return m_MeasurementUnit;
			}
			set
			{
				UpdateMeasurementUnit(value);
			}
		}
		
		/// <summary>
		/// Specifies if anti-aliasing is used when drawing visual object while in normal mode (not mouse-tracking).
		/// </summary>
		[Description("Gets or sets a value whether to use anti-aliasing when painting the control."),
		Category("General"),
		DefaultValue(true)]
		public bool UseAntialiasing
		{
			get
			{
				return m_bUseAntialiasing;
			}
			set
			{
				UpdateUseAntialiasing(value);
			}
		}


		/// <summary>
		/// Specifies the look of the visual object's trackers.
		/// </summary>
		[Description("Controls the style of the diagram trackers."),
		Category("General"),
		DefaultValue(TrackersStyle.SlimGreen)]
		public TrackersStyle	TrackersStyle
		{
			get
			{
				return m_TrackersStyle;
			}
			set
			{
				UpdateTrackersStyle(value);
			}
		}

		[Description("Gets or sets a value whether to use anti-aliasing when painting the control."),
		Category("General")]
		public Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				UpdateBackColor(value);
			}
		}

		/// <summary>
		/// Designer ShouldSerialize convention: BackColor carries no DefaultValue attribute, so
		/// this makes the designer persist it only when it differs from SystemColors.Control.
		/// </summary>
		private bool ShouldSerializeBackColor()
		{
			return m_BackColor != SystemColors.Control;
		}

		
#endregion
		
#region Public Methods

	
		/// <summary>
		/// Three values go through the property setters so the manager is notified, but
		/// m_TrackersStyle is assigned directly, so resetting the tracker style triggers no
		/// Refresh.
		/// </summary>
		public void Reset()
		{
			UseAntialiasing				= true;
			MeasurementUnit				= MeasurementUnit.Millimeter;
			BackColor					= SystemColors.Control;
			m_TrackersStyle				= TrackersStyle.SlimGreen;
		}

		/// <summary>
		/// Copies each value from source through the Update methods, so only values that actually
		/// differ notify the manager; source must be non-null.
		/// </summary>
		internal void InitFromSettings(NSettings source)
		{
			UpdateUseAntialiasing(source.UseAntialiasing);
			UpdateMeasurementUnit ( source.MeasurementUnit );
			UpdateBackColor ( source.BackColor );
			UpdateTrackersStyle(source.m_TrackersStyle);
		}
		
		internal void UpdateMeasurementUnit( MeasurementUnit newMU )
		{
			// The early return means assigning the same unit again never triggers a document
			// re-sync.
			if ( m_MeasurementUnit == newMU )
			{
				return;
			}

			m_MeasurementUnit = newMU;

			// sync to documents in manager
			if ( m_Manager != null )
			{
				// Runs after the field is stored, so the documents are synced against the new
				// unit.
				m_Manager.UpdateDocumentsMeasurementUnit();
			}
		}

		internal void UpdateUseAntialiasing( bool bUseAntialiasing )
		{
			if ( m_bUseAntialiasing == bUseAntialiasing )
			{
				return;
			}

			m_bUseAntialiasing = bUseAntialiasing;
			
			if ( m_Manager != null )
			{
				m_Manager.Refresh();
			}
		}

		internal void UpdateTrackersStyle( TrackersStyle style )
		{
			if ( m_TrackersStyle == style )
			{
				return;
			}

			m_TrackersStyle = style;

			if ( m_Manager != null )
			{
				m_Manager.Refresh();
			}
		}

		internal void UpdateBackColor( Color color )
		{
			if ( m_BackColor == color )
			{
				return;
			}

			m_BackColor = color;

			if ( m_Manager != null )
			{
				// The color is set directly on the manager's diagram panel instead of through a
				// Refresh.
				m_Manager.m_DiagramPanel.BackColor = m_BackColor;
			}
		}
		
#endregion
	}
	
		

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NSettingsEditor : UITypeEditor
	{
		public NSettingsEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that opens EditValue's dialog.
			return UITypeEditorEditStyle.Modal;
		}


		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object inObj)
		{
			NObjectForm	form = new NObjectForm(true);
			
			form.Text = "Settings Editor";
			form.m_ObjectIn = inObj;
			
			// Cancel returns the incoming object unchanged; any other result replaces the value
			// with the form's m_ObjectOut.
			if(form.ShowDialog() == DialogResult.Cancel) return inObj;
			
			return 	form.m_ObjectOut;
		}

	}
}
