using System;
using System.Drawing.Drawing2D;
using ZenlaRen.Geometry;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Diagram.Styled;

namespace ZenlaRen.Diagram.Links
{
	/// <summary>
	/// Free polyline; can convert only to a spline.
	/// </summary>
	internal class NLinkPolyline : NLinkBase
	{
		public NLinkPolyline() : base()
		{
		}

		public override Boolean CanConvertTo(LineLinkStyle style)
		{
			if(base.CanConvertTo(style))
				return true;
			if(style == LineLinkStyle.Spline)
				return true;
			return false;
		}
	}
}
