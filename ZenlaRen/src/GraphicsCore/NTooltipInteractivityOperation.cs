using System;
using System.Runtime.InteropServices ;
using System.Windows.Forms;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Implemnts an opertion that displays tooltips on a chart control.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable]
	public class NTooltipInteractivityOperation: NInteractivityOperation
	{
		protected	int m_nAutoPopDelay;
		protected	int m_nInitialDelay;
		protected	int m_nReshowDelay;
		[NonSerialized] private		string		m_sTooltipText;
		[NonSerialized] private		string		m_sOldTooltipText;
		[NonSerialized] private		ToolTip		m_Tooltip;
		
		/// <summary>
		/// Creates a new instance of the NTooltipInteractivityOperation class.
		/// </summary>
		public NTooltipInteractivityOperation()
		{
			m_Tooltip = null;
			m_sTooltipText = "";
			m_sOldTooltipText = "";
			m_nAutoPopDelay = 5000 ;
			m_nInitialDelay = 500 ;
			m_nReshowDelay = 100 ;
		}

		public override void Dispose()
		{
			ClearTooltip();
		}
		/// <summary>
		/// Gets or sets the period of time the tooltips remain visible if the mouse pointer is stationary within the chart.
		/// The default value is 5000ms.
		/// </summary>
		[System.ComponentModel.Category("Tooltips"), 
		System.ComponentModel.Description("Controls the period of time the tooltips remain visible if the mouse pointer is stationary within the chart."), 
		System.ComponentModel.DefaultValue(5000)
		]
		public int AutoPopDelay
		{
			get { return m_nAutoPopDelay ; }
			set { m_nAutoPopDelay = value ; }
		}

		/// <summary>
		/// Gets or sets the time that passes before the tooltip appears. 
		/// The default value is 500ms.
		/// </summary>
		[System.ComponentModel.Category("Tooltips"), 
		System.ComponentModel.Description("Gets or sets the time that passes before the tooltip appears."), 
		System.ComponentModel.DefaultValue(500)
		]
		public int InitialDelay
		{
			get { return m_nInitialDelay ; }
			set { m_nInitialDelay = value ; }
		}

		/// <summary>
		/// Gets or sets the time that must transpire before subsequent tooltip windows appear 
		/// as the pointer moves from one element on a chart to another element. 
		/// The default value is 100ms.
		/// </summary>
		[System.ComponentModel.Category("Tooltips"), 
		System.ComponentModel.Description("Gets or sets the time that must transpire before subsequent tooltip windows appear."), 
		System.ComponentModel.DefaultValue(100)
		]
		public int ReshowDelay
		{
			get { return m_nReshowDelay ; }
			set { m_nReshowDelay = value ; }
		}

		#region Event Routing
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void OnMouseAction(ref NEventDescription eventDescription, ref bool relayToParent)
		{
			// Only mouse moves over an element with an event sink change the tooltip. The text is
			// recomputed on every move, but the tooltip control is touched only when the text
			// differs from the one last shown.
			if (eventDescription.m_nMouseAction != MouseAction.MouseMove || eventDescription.m_EventSinkDescription.ObjectEventSink == null)
				return ;

			m_sTooltipText = eventDescription.m_EventSinkDescription.ObjectEventSink.GetTooltipText(eventDescription.m_EventSinkDescription.ID) ;
			if (m_sOldTooltipText != m_sTooltipText)
			{
				InitTooltip() ;
				// Clears earlier assignments so the outer control carries just the new text.
				m_Tooltip.RemoveAll();
				m_Tooltip.SetToolTip(eventDescription.m_Device.m_RenderSurface.OuterControl, m_sTooltipText);
				m_sOldTooltipText = m_sTooltipText ;
				m_sTooltipText = "" ;
			}
			// Always relays, so hovering never blocks other handling of the move.
			relayToParent = true ;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override bool RequiresObjectSink(ref NEventDescription eventDescription)
		{
			return (eventDescription.m_nMouseAction == MouseAction.MouseMove);
		}
		#endregion

		#region INRebindable Members
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override void ClearBackpointers()
		{
			// Only disposes the tooltip; the base back pointer clearing is not called here.
			ClearTooltip();
		}
		#endregion
		#region Utility Methods
		/// <summary>
		/// Creates the tooltip lazily and reapplies the delay properties each time, so changes to
		/// them take effect at the next text change.
		/// </summary>
		protected void InitTooltip()
		{
			if (m_Tooltip == null)
			{
				m_Tooltip = new ToolTip();
			}
			m_Tooltip.AutoPopDelay = m_nAutoPopDelay ; 
			m_Tooltip.InitialDelay = m_nInitialDelay ; 
			m_Tooltip.ReshowDelay = m_nReshowDelay ; 
			m_Tooltip.ShowAlways = false ;
		}

		protected void ClearTooltip()
		{
			if (m_Tooltip != null)
			{
				m_Tooltip.RemoveAll() ;
				m_Tooltip.Dispose();
				m_Tooltip = null;
			}
		}
		#endregion
	}
}
