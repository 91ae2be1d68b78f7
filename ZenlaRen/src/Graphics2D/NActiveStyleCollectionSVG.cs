/*
 * Keeps an ordered list of SVG style objects and writes them as nested open and close tags into
 * the device's SVG text buffer. ApplyStyle finds the first style marked as not applied. It closes
 * every open tag from the innermost one back to that position, then reopens tags for that style
 * and every style after it, so the tags nest in list order. CloseTags closes all open tags,
 * innermost first. Each style keeps its own TagOpen and StyleApplied flags, which these methods
 * read and set.
 */
using System.ComponentModel;
using System.Text;
using System.Collections;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class  NActiveStyleCollectionSVG : NActiveStyleBaseSVG
	{
		/// <summary>
		/// List order is nesting order: earlier entries become outer elements. Every item is cast
		/// to NActiveStyleBaseSVG, so any other type would throw when tags are written.
		/// </summary>
		public ArrayList m_Styles = null;  // should be public as is used by other classes
		public NActiveStyleCollectionSVG(NGraphicsDeviceGDI device):base(device)
		{
			m_Device = device;
			m_Styles = new ArrayList();
		}
		public void CloseTags()
		{
			int i;
			NActiveStyleBaseSVG style;
			// Walking backwards closes the innermost element first, which keeps the output well
			// nested.
			for(i = m_Styles.Count - 1; i >= 0; i--)
			{
				style = (NActiveStyleBaseSVG)m_Styles[i];
				if(style.TagOpen)
				{
					m_Device.m_GraphicsSVG.m_sSVG.Append("</" + style.GetElementName() + ">\r\n");
					style.TagOpen = false;
				}
			}
		}
		public void  ApplyStyle()
		{
			// n is -1 when every style reports itself applied, and also when the list is empty.
			int n = GetMinNonAppliedStyle();
			if(n == -1)  // there are not aply styles including the
				return;  // one we are trying to apply, exit
			int i;
			NActiveStyleBaseSVG style;
			string  sKey;
			string  sValue;
			StringBuilder sSVG;
			Hashtable hashAttributes;
			string  sElementAttributes;
			
			// close previous tags of styles to apply and their successors
			for(i = m_Styles.Count - 1; i >= n; i--)
			{
				style = (NActiveStyleBaseSVG)m_Styles[i];
				if(style.TagOpen)
				{
					m_Device.m_GraphicsSVG.m_sSVG.Append("</" + style.GetElementName() + ">\r\n");
					style.TagOpen = false;
				}
			}
			// write new tags
			sSVG = m_Device.m_GraphicsSVG.m_sSVG;
			// Every style from n onward is written again, even one already applied, because its
			// tag was just closed above.
			for(i = n; i < m_Styles.Count; i++)
			{
				style = (NActiveStyleBaseSVG)m_Styles[i];
				style.UpdateAttributes();

				hashAttributes = style.m_Attributes;
				// A style with no attributes writes no tag and leaves TagOpen false, yet it is
				// still marked as applied below.
				if(hashAttributes != null && hashAttributes.Count != 0)
				{
					sElementAttributes = "";
					// Each attribute is written as key='value'; a null value gives key=''.
					foreach(string  key in hashAttributes.Keys)
					{
						sKey = key; 
						object oValue = hashAttributes[sKey];
						sValue = oValue != null ? oValue.ToString() : null;
						sElementAttributes += sKey + "='" + sValue + "' " ;
					}
					sSVG.Append("<" + style.GetElementName() + " " + sElementAttributes);
					if(style.m_sCustomAttributes != null)
						sSVG.Append(" " + style.m_sCustomAttributes);
					sSVG.Append(">\r\n");
					style.TagOpen = true;
				}
				style.StyleApplied = true;
			}
		}
		/// <summary>
		/// Returns the index of the first style whose StyleApplied is false, or -1 when there is
		/// none. Example: flags [true, false, true] give 1.
		/// </summary>
		public int  GetMinNonAppliedStyle()
		{
			int index = -1;
			for(int i = 0; i < m_Styles.Count; i++)
			{
				if(((NActiveStyleBaseSVG)m_Styles[i]).StyleApplied == false)
				{
					index = i;
					break;
				}
			}
			return index;
		}  
	}
}
