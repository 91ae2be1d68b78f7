namespace ZenlaRen.GraphicsCore 
{
	/// <summary>
	/// The BackplaneStyle enumeration allows you to specify a particular shape for the backdrop and border of the chart.
	/// </summary>
    public enum BackplaneStyle {
        /// <summary>
		/// A rectangle.
		/// </summary>
        Rectangle, 
        /// <summary>
		/// A ellipse.
		/// </summary>
        Ellipse, 
        /// <summary>
		/// A circle (The smallest dimension of the chart is used for it's width and height).
		/// </summary>
        Circle, 
        /// <summary>
		/// A rectangle with cut edges.
		/// </summary>
        CutEdgeRectangle, 
        /// <summary>
		/// A rectangle with smoothed edges.
		/// </summary>
        SmoothEdgeRectangle,
        CutCorner = CutEdgeRectangle,
        Curve = SmoothEdgeRectangle,
        TextRectangle = Rectangle,
        Standard = SmoothEdgeRectangle,
        Custom = SmoothEdgeRectangle
    }
}
