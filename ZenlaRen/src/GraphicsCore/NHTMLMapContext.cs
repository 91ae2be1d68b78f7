namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.IO;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Settings and script templates for writing an HTML image map and its handlers. The templates
	/// are format strings, so the braces in the script templates are doubled.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NHTMLMapContext
	{
		public string MapName;
		public string ImageName;
		public int GridCellSize;

		public TextWriter HTMLMap;


		public ChartElement ChartElementEvents;

		public string PostbackEventTemplate;

		public Size m_ControlDimensions;


		/// <summary>
		/// These template fields are set by the constructor through InitTemplatesVBScript or
		/// InitTemplatesJScript.
		/// </summary>
		public string SrciptBegin;
		public string SrciptEnd;
		public string ScriptMouseMoveTemplate;
		public string ScriptOpenInNewWindowTemplate;
		public string ScriptNavigateTemplate;
		public string ScriptPostpackTemplate;

		public string AttributeMouseMoveTemplate;
		public string AttributeMouseClickTemplate;
		public string AttributeTitleTemplate;

		/// <summary>
		/// Initializes a new instance of the <see cref="NHTMLMapContext"/> class.
		/// </summary>
		/// <param name="sMapName">Name of the s map.</param>
		/// <param name="sImageName">Name of the s image.</param>
		/// <param name="szControlDimensions">The sz control dimensions.</param>
		/// <param name="nGridCellSize">Size of the n grid cell.</param>
		/// <param name="textWriter">The text writer.</param>
		/// <param name="chartElementEvents">The chart element events.</param>
		/// <param name="sPostbackEventTemplate">The s postback event template.</param>
		/// <param name="bUseVBScript">If set to <c>true</c> [b use VB script].</param>
		public NHTMLMapContext(string sMapName, string sImageName, Size szControlDimensions, int nGridCellSize, TextWriter textWriter, ChartElement chartElementEvents, string sPostbackEventTemplate, bool bUseVBScript)
		{
			MapName = sMapName;
			ImageName = sImageName;
			
			GridCellSize = nGridCellSize;
			HTMLMap = textWriter;
			ChartElementEvents = chartElementEvents;
			PostbackEventTemplate = sPostbackEventTemplate;
			m_ControlDimensions = szControlDimensions;
			
			// write the events
			if (bUseVBScript)
				InitTemplatesVBScript();
			else
				InitTemplatesJScript();
		}

		/// <summary>
		/// Initialize the templates
		/// </summary>
		public void InitCommonTemplates()
		{
			SrciptEnd = "</script>";
			AttributeTitleTemplate = " title=\"{0}\"";
		}
		/// <summary>
		/// Initializes the templates VB script.
		/// </summary>
		public void InitTemplatesVBScript()
		{
			InitCommonTemplates();

			SrciptBegin = "<script LANGUAGE = \"VBScript\">";
			// Placeholders: {0} the handler name, {1} the image element id, {2} the CSS cursor
			// name.
			ScriptMouseMoveTemplate = "Sub {0}()\r\n\tdocument.getElementById(\"{1}\").style.cursor = \"{2}\"\r\nEnd Sub";
			ScriptOpenInNewWindowTemplate = "Sub {0}()\r\n\twindow.open(\"{1}\")\r\nEnd Sub";
			ScriptNavigateTemplate = "Sub {0}()\r\n\twindow.navigate(\"{1}\")\r\nEnd Sub";
			ScriptPostpackTemplate = "Sub {0}()\r\n\t{1}\r\nEnd Sub";

			// VBScript attributes name the Sub with no parentheses; JScript needs "()" to call the
			// function.
			AttributeMouseClickTemplate = " onclick={0}";
			AttributeMouseMoveTemplate = " onmousemove={0}";
		}

		/// <summary>
		/// Initializes the templates J script.
		/// </summary>
		public void InitTemplatesJScript()
		{
			InitCommonTemplates();

			SrciptBegin = "<script LANGUAGE = \"JScript\">";
			// In the format string, "{{" and "}}" produce literal braces.
			ScriptMouseMoveTemplate = "function {0}()\r\n{{\r\n\tdocument.getElementById(\"{1}\").style.cursor = '{2}';\r\n}}";
			ScriptOpenInNewWindowTemplate = "function {0}()\r\n{{\r\n\twindow.open(\"{1}\");\r\n}}";
			ScriptNavigateTemplate = "function {0}()\r\n{{\r\n\twindow.navigate(\"{1}\");\r\n}}";
			ScriptNavigateTemplate = "function {0}()\r\n{{\r\n\twindow.navigate(\"{1}\");\r\n}}";
			ScriptPostpackTemplate = "function {0}()\r\n{{\r\n\t{1};\r\n}}";

			AttributeMouseClickTemplate = " onclick={0}()";
			AttributeMouseMoveTemplate = " onmousemove={0}()";
			
		}


		/// <summary>
		/// An entry counts as empty when it has no custom attributes, URL, tooltip, cursor change
		/// or subscribed element event. ID int.MaxValue is never empty. None of the getters may
		/// return null.
		/// </summary>
		public virtual bool IsEmpty(INObjectEventSink objectEventSink, int nID)
		{
			// ChartElement is used as flags; a bitwise AND with the subscribed events decides
			// whether a postback is needed.
			return ( objectEventSink.GetCustomMapAreaAttributes(nID).Length == 0 &&
				objectEventSink.GetURL(nID).Length == 0	&&
				objectEventSink.GetTooltipText(nID).Length == 0 &&
				false == objectEventSink.GetChangeCursor(nID) &&
				(objectEventSink.GetChartElement() & ChartElementEvents) == 0 &&
				(nID != int.MaxValue) );
		
		}

		internal string GetOnMouseClickAttribute(INObjectEventSink objectEventSink, int nID)
		{
			if (HasMouseClick(objectEventSink, nID))
				return string.Format(this.AttributeMouseClickTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID,  MouseAction.MouseDown));
			return "";
		}


		internal string GetOnMouseMoveAttribute(INObjectEventSink objectEventSink, int nID)
		{
			if (HasMouseMove(objectEventSink, nID))
				return string.Format(this.AttributeMouseMoveTemplate, GetEventHandlerForMouseEvent(objectEventSink, nID,  MouseAction.MouseMove));
			return "";
		}

		internal string GetTitleAttribute(INObjectEventSink objectEventSink, int nID)
		{
			string sTooltip = objectEventSink.GetTooltipText(nID);
			if (sTooltip.Length != 0)
				return string.Format(this.AttributeTitleTemplate, System.Net.WebUtility.HtmlEncode(sTooltip));
			return "";
		}

		/// <summary>
		/// Percent-encodes the characters of a URL that would end a script string literal or block.
		/// </summary>
		/// <param name="sURL">The URL.</param>
		/// <returns></returns>
		private static string EncodeURLForScript(string sURL)
		{
			// Each listed character becomes a percent escape, so a URL with a quote or newline
			// cannot end the script string literal it is placed in. For example, a"b becomes
			// a%22b.
			System.Text.StringBuilder sb = new System.Text.StringBuilder(sURL.Length);
			foreach (char c in sURL)
			{
				switch (c)
				{
					// The '\\' escape is in case the URL is used in a string literal.
					case '"': sb.Append("%22"); break;
					case '\\': sb.Append("%5C"); break;
					case '<': sb.Append("%3C"); break;
					case '>': sb.Append("%3E"); break;
					case '\r': sb.Append("%0D"); break;
					case '\n': sb.Append("%0A"); break;
					// U+2028 and U+2029 end lines in script, so they are escaped as their UTF-8
					// percent forms.
					case '\u2028': sb.Append("%E2%80%A8"); break;
					case '\u2029': sb.Append("%E2%80%A9"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		public string GetElementAttributes(INObjectEventSink objectEventSink, int nID)
		{
			
			// Custom attributes replace the default output. The placeholders inside them are
			// swapped for the generated attributes, or for an empty string when that attribute
			// does not apply.
			if ( objectEventSink.GetCustomMapAreaAttributes(nID).Length != 0 )
			{
				string StringToReturn = objectEventSink.GetCustomMapAreaAttributes(nID);

				StringToReturn =
					StringToReturn.Replace( NImageMapBase.c_sDefaultMouseClick, this.GetOnMouseClickAttribute(objectEventSink, nID));
				StringToReturn =
					StringToReturn.Replace(NImageMapBase.c_sDefaultMouseMove, this.GetOnMouseMoveAttribute(objectEventSink, nID));
				StringToReturn =
					StringToReturn.Replace(NImageMapBase.c_sDefaultTitle, this.GetTitleAttribute(objectEventSink, nID));
				return StringToReturn;
			}

			// With no custom attributes, the click, move and title attributes are written in that
			// order.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(this.GetOnMouseClickAttribute(objectEventSink, nID));
			sb.Append(this.GetOnMouseMoveAttribute(objectEventSink, nID));
			sb.Append(this.GetTitleAttribute(objectEventSink, nID));

			return sb.ToString();		
		}

		
		/// <summary>
		/// Determines whether this instance has mouse click the specified object event sink.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">ID of the object.</param>
		/// <returns>
		/// 	<c>true</c> if this instance has mouse click the specified object event sink; otherwise, <c>false</c>.
		/// </returns>

		protected bool HasMouseClick(INObjectEventSink objectEventSink, int nID)
		{
			string sTemp = objectEventSink.GetCustomMapAreaAttributes(nID);
			// With no custom attributes, a click handler is made for any URL or for a subscribed
			// chart element event.
			if ( sTemp.Length == 0 )
			{
				// URL not null, assume empty customMapAreaAttributes is to do default
				if (objectEventSink.GetURL(nID).Length != 0)
					return true;

				if (ChartElementEvents == 0)
					return false;

				return (objectEventSink.GetChartElement() & ChartElementEvents) != 0;
			}

			// With custom attributes, a click handler is made only if the click placeholder is
			// present, and then on the same URL and event rules.
			if ( sTemp.IndexOf(NImageMapBase.c_sDefaultMouseClick) == -1)
				return false;

			if (objectEventSink.GetURL(nID).Length != 0)
				return true;

			if (ChartElementEvents == 0)
				return false;

			return (objectEventSink.GetChartElement() & ChartElementEvents) != 0;
		}

		/// <summary>
		/// Determines whether the specified object event sink has mouse move.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">ID of the object.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object event sink has mouse move; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool HasMouseMove(INObjectEventSink objectEventSink, int nID)
		{
			string sTemp = objectEventSink.GetCustomMapAreaAttributes(nID);
			if ( sTemp.Length == 0 )
			{
				// ID int.MaxValue always gets a mouse-move handler, so its cursor is reset even
				// without a cursor change.
				return objectEventSink.GetChangeCursor(nID) || nID == int.MaxValue;
			}

			return sTemp.IndexOf(NImageMapBase.c_sDefaultMouseMove) != -1 && 
				(objectEventSink.GetChangeCursor(nID) || nID == int.MaxValue);
		}

		/// <summary>
		/// Determines whether the specified object event sink has title.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">ID of the object.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object event sink has title; otherwise, <c>false</c>.
		/// </returns>
		protected virtual bool HasTitle(INObjectEventSink objectEventSink, int nID)
		{
			string sTemp = objectEventSink.GetCustomMapAreaAttributes(nID);
			if ( sTemp.Length == 0 )
			{
				return objectEventSink.GetTooltipText(nID).Length != 0;
			}

			return sTemp.IndexOf(NImageMapBase.c_sDefaultTitle) != -1 && 
				(objectEventSink.GetTooltipText(nID).Length != 0);
		}

		/// <summary>
		/// Gets the cursor HTML string.
		/// </summary>
		/// <param name="nCursorType">Type of the n cursor.</param>
		/// <returns></returns>
		private static string GetCursorHTMLString(CursorType nCursorType)
		{
			switch (nCursorType)
			{
				case CursorType.Cross:
					return "crosshair";
				case CursorType.Hand:
					// "hand" is the older Internet Explorer name for the pointer cursor.
					return "hand";
				case CursorType.Help:
					return "help";
				case CursorType.IBeam :
					return "text";
				case CursorType.SizeAll :
					return "move";
				case CursorType.SizeNESW :
					return "nesw-resize";
				case CursorType.SizeNS :
					return "ns-resize";
				case CursorType.SizeNWSE :
					return "nwse-resize";
				case CursorType.SizeWE :
					return "we-resize";
				case CursorType.UpArrow :
					// UpArrow is mapped to "n-resize".
					return "n-resize";
				case CursorType.WaitCursor :
					return "wait";
				default:
					return "default";
			}
		}

		/// <summary>
		/// Gets the event handler prefix.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">The n ID.</param>
		/// <param name="nMouseAction">The n mouse action.</param>
		/// <returns></returns>
		public string GetEventHandlerForMouseEvent(INObjectEventSink objectEventSink, int nID, MouseAction nMouseAction)
		{
			// Names are built from hex numbers so each sink and item gets its own handler name.
			// For example, sink 26 and ID 255 give "E1aSffLB" for click and "E1aSffMM" for move.
			string sEventName = "E" + Convert.ToString( objectEventSink.GetUniqueNumber(), 16) + "S" + Convert.ToString( nID, 16);
			if (nMouseAction == MouseAction.MouseDown)
				sEventName = sEventName + "LB";
			else
				sEventName = sEventName + "MM";
			return sEventName;
		}


		/// <summary>
		/// Writes the mouse move event.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">The n ID.</param>
		public void WriteMouseMoveEvent(INObjectEventSink objectEventSink, int nID)
		{
			if (!HasMouseMove(objectEventSink, nID))
				return;
			//*0 - eventName
			//*1 - image name
			//*2 - cursor type
			HTMLMap.WriteLine(
				this.ScriptMouseMoveTemplate,
				GetEventHandlerForMouseEvent(objectEventSink, nID,  MouseAction.MouseMove),
				this.ImageName,
				GetCursorHTMLString((CursorType)objectEventSink.GetCursorType(nID)));
        }

		/// <summary>
		/// Writes the mouse click event.
		/// </summary>
		/// <param name="objectEventSink">The object event sink.</param>
		/// <param name="nID">The n ID.</param>
		public virtual void WriteMouseClickEvent(INObjectEventSink objectEventSink, int nID)
		{
			if (!HasMouseClick(objectEventSink, nID))
				return;

			string sURL = objectEventSink.GetURL(nID) ;
			if (sURL.Length != 0)
			{
				// A URL leads to navigation; without one the handler posts back with the object
				// description.
				if (objectEventSink.GetOpenInNewWindow(nID))
				{
					HTMLMap.WriteLine(
						this.ScriptOpenInNewWindowTemplate,
						this.GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown),
						EncodeURLForScript(sURL));
				}
				else
				{
					HTMLMap.WriteLine(
						this.ScriptNavigateTemplate,
						this.GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown),
						EncodeURLForScript(sURL));
				}
				return ;
			}

            String postbackArguments;
            NObjectDescription objdesc;
			objdesc = new NObjectDescription();

			objectEventSink.GetObjectDescription(nID, ref objdesc);

			// The "PostbackEventArguments" placeholder in the template is replaced with the
			// object's description text.
			postbackArguments = this.PostbackEventTemplate.Replace("PostbackEventArguments", objdesc.ToString());

			HTMLMap.WriteLine(
				this.ScriptPostpackTemplate,
				this.GetEventHandlerForMouseEvent(objectEventSink, nID, MouseAction.MouseDown),
				postbackArguments);
		}
	}
}
