namespace ZenlaRen.GraphicsCore 
{
	/// <summary>
	/// The BackplaneStyle enumeration allows you to specify a particular shape for the backdrop and border of the chart.
	/// </summary>
    public enum BackplaneStyle {
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        TextRectangle = Rectangle,
        /// <summary>
		/// A rectangle.
		/// </summary>
        Rectangle = 0,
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
        CutCorner = CutEdgeRectangle,
        Curve = SmoothEdgeRectangle,
        /// <summary>
		/// A rectangle with smoothed edges.
		/// </summary>
        SmoothEdgeRectangle = 4,
        Standard = SmoothEdgeRectangle,
        Custom = SmoothEdgeRectangle
    }
}
