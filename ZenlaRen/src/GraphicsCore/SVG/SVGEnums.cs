namespace ZenlaRen.GraphicsCore.SVG
{
	using System.ComponentModel;

	/// <summary> The unit of an SVG length; SVGLength.Format writes its suffix.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGLengthType
	{
		Unknown,
		Percentage,
		Ems,
		Exs,
		Px,
		Cm,
		Mm,
		In,
		Pt,
		Pc
	}

	/// <summary> The values of the shape-rendering attribute; both spellings name the same value.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGShapeRendering
	{
		auto,
		optimizeSpeed,
		crispEdges,
		geometricPrecision,
		Auto = auto,
		OptimizeSpeed = optimizeSpeed,
		CrispEdges = crispEdges,
		GeometricPrecision = geometricPrecision
	}

	/// <summary> The values of the text-rendering attribute.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGTextRendering
	{
		auto,
		optimizeSpeed,
		optimizeLegibility,
		geometricPrecision
	}

	/// <summary> The values of the stroke-linecap attribute.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGStrokeLinecap
	{
		butt,
		round,
		square,
		inherit
	}

	/// <summary> The values of the patternUnits attribute; both spellings name the same value.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGPatternUnits
	{
		userSpaceOnUse,
		objectBoundingBox,
		UserSpaceOnUse = userSpaceOnUse,
		ObjectBoundingBox = objectBoundingBox
	}

	/// <summary> The values of the patternContentUnits attribute.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGPatternContentUnits
	{
		userSpaceOnUse,
		objectBoundingBox
	}

	/// <summary> The values of the filterUnits attribute.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGFilterUnits
	{
		userSpaceOnUse,
		objectBoundingBox
	}

	/// <summary> The unit of an SVG angle; SVGAngle.Format writes its suffix.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public enum SVGAngleType
	{
		Unspecified,
		Degree,
		Radian,
		Grad
	}
}
