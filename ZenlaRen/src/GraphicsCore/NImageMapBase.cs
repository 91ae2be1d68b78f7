namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.ComponentModel;
	using ZenlaRen.GraphicsCore;
	

	/// <summary>
	/// Base class for image maps that find objects by point and write HTML maps with script
	/// handlers.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NImageMapBase : IDisposable
	{
		public bool m_bValid;

		/// <summary>
		/// Placeholders that custom map-area attributes may contain; NHTMLMapContext replaces them
		/// with generated attributes.
		/// </summary>
		public const string c_sDefaultMouseClick = "#default_mouse_click";
		public const string c_sDefaultMouseMove = "#default_mouse_move";
		public const string c_sDefaultTitle = "#default_title";
		public const string c_sPostbackArgumentsTemplate = "PostbackEventArguments";

		/// <summary>
		/// Gets the UNand ID to object sink map.
		/// </summary>
		/// <returns></returns>
		public abstract NUNandIDToObject GetUNandIDToObjectSinkMap();

		/// <summary>
		/// Gets the event sink description from point.
		/// </summary>
		/// <param name="nX">The n X.</param>
		/// <param name="nY">The n Y.</param>
		/// <returns></returns>
		public abstract NEventSinkDescription GetEventSinkDescriptionFromPoint(int nX, int nY);
		/// <summary>
		/// Generates the HTML map contents.
		/// </summary>
		/// <param name="mapContext">The map context.</param>
		public abstract void GenerateHTMLMapContents(NHTMLMapContext mapContext);

		/// <summary>
		/// Releases all resources used by the <see cref="NImageMapBase"/> instance.
		/// </summary>
		public virtual void Dispose()
		{
			return;
		}
		/// <summary>
		/// Reset the inmage map availabilty flag.
		/// </summary>
		public virtual void Reset()
		{
			m_bValid = false;
		}

		/// <summary>
		/// Clears the image map associated with this device context.
		/// </summary>
		public virtual void Clear()
		{
			m_bValid = false;
		}
		/// <summary>
		/// Generates the event handlers.
		/// </summary>
		/// <param name="mapContext">The map context.</param>
		/// <returns></returns>
		public virtual NUNandIDToObject GenerateEventHandlers(NHTMLMapContext mapContext)
		{
			mapContext.HTMLMap.WriteLine(mapContext.SrciptBegin);
			INObjectEventSink object_;
			int nID;
			NUNandIDToObject UNandIDToObjectSinkMap = this.GetUNandIDToObjectSinkMap();
			// Entries are walked from the last key to the first.
			for(int nIt = UNandIDToObjectSinkMap.Count - 1; nIt >= 0; nIt --)
			{
				// The low 32 bits of the key are the item ID; the upper bits belong to the sink's
				// unique number.
				nID = (int)((long)UNandIDToObjectSinkMap.GetKey(nIt) & 4294967295L);
				object_ = (INObjectEventSink)UNandIDToObjectSinkMap.GetByIndex(nIt);
				if (!mapContext.IsEmpty(object_, nID) )
				{
					mapContext.WriteMouseMoveEvent(object_, nID);
					mapContext.WriteMouseClickEvent(object_, nID);
				}
			}
			
			mapContext.HTMLMap.WriteLine( mapContext.SrciptEnd);
			return UNandIDToObjectSinkMap;
		}


		/// <summary>
		/// Generates the HTML image map.
		/// </summary>
		/// <param name="mapContext">The map context.</param>
		public virtual void GenerateImageMap(NHTMLMapContext mapContext)
		{
			NUNandIDToObject UNandIDToObjectSinkMap;
			// The script block is written before the MAP element so the handlers exist when the
			// areas refer to them.
			UNandIDToObjectSinkMap = this.GenerateEventHandlers(mapContext);

			mapContext.HTMLMap.WriteLine("<MAP NAME=\"" + mapContext.MapName + "\">");
			GenerateHTMLMapContents(mapContext);

			mapContext.HTMLMap.WriteLine("</MAP>");
		}
	}
}
