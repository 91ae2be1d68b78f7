using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// NTextElement is a base class for all NText primitives.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NTextElement : IDisposable
	{
		#region CLASS MEMBERS

		/// <summary>
		/// Set during measuring; for a line it starts at the font ascent.
		/// </summary>
		public SizeF	m_Size;

		public float	m_fLeadSpace;
		public float	m_fTrailSpace;

		#endregion

		#region CLASS CREATION

		/// <summary>
		/// Standard Construct.
		/// </summary>
		public NTextElement()
		{
			// Spaces start at zero; they are extra space before and after the element.
			m_fLeadSpace = 0;
			m_fTrailSpace = 0;
		}

		#endregion

		#region CLASS DESTRUCTION

		/// <summary>
		/// Standard Desructor.
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion

		#region CLASS METHODS

		/// <summary>
		/// Renders a Text Element.
		/// </summary>
		public virtual void Render( TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition )
		{
		}

		/// <summary>
		/// Measures a Text Element.
		/// </summary>
		public virtual void Measure( Graphics g )
		{
		}

		#endregion
	}

	/// <summary>
	/// NTextElementCollection is a text element that holds a collection of text elements.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NTextElementCollection : NTextElement
	{
		#region CLASS MEMBERS

		/// <summary>
		/// Holds NTextElement objects; Dispose below casts each entry to NTextElement, so nothing
		/// else may be added.
		/// </summary>
		public ArrayList m_arrTextElements;


		#endregion

		#region CLASS CREATION

		/// <summary>
		/// Standard Construct.
		/// </summary>
		public NTextElementCollection()
		{
			// Create Carray of Elements
			m_arrTextElements = new ArrayList();
		}

		#endregion

		#region CLASS DESTRUCTION

		/// <summary>
		/// Standard Desructor.
		/// </summary>
		public override void Dispose()
		{
			// Make dispose for all elements
			foreach( NTextElement element in m_arrTextElements )
				element.Dispose();
		}

		#endregion
	}
}
