using System;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// How an image selector places its panels: in rows that wrap at the control width, in rows of
	/// at most MaxColCount panels, or in a single column.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LayoutStrategy
	{
		lsHorizontalOverflow,
		lsHorizontalMaxCol,
		lsVertical
	}

	/// <summary>
	/// State of a selector panel: normal, selected, under the mouse or keyboard track, or both.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum PanelState
	{
		psNormal,
		psSelected,
		psTrack,
		psTrackSelected
	}

	/// <summary>
	/// What a line button or line selector offers: the full line editor, the line patterns or the
	/// line widths.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum LineImageType
	{
		litEditor,
		litPatterns,
		litWidhts
	}

	/// <summary>
	/// Image drawn at the right side of an owner-draw button.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum ButtonImageType
	{
		None,
		Arrow
	}

	/// <summary>
	/// Ready-made image frame looks (NImageFrame.SetPredefinedFrameStyle).
	/// </summary>
	public enum PredefinedImageFrame
	{
		Common,
		Embed,
		Emboss,
		Rounded,
		RoundedBorder,
		Rectangular,
		Thin,
		Thick,
		OuterRounded,
		OpenLeft,
		OpenRight
	}

	/// <summary>
	/// Ready-made standard frame looks (NStandardFrame.SetPredefinedFrameStyle).
	/// </summary>
	public enum PredefinedStandardFrame
	{
		None,
		SingleFixed,
		Sunken,
		Raised,
		SunkenRaised,
		RaisedSunken
	}

	/// <summary>
	/// Implemented by the owner of an NInteractivity; tells which element and object a hit
	/// belongs to.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INInteractivityCallback
	{
		string GetEventDescription(int nID);
		ChartElement GetChartElement();
		void GetObjectDescription(int nID, ref NObjectDescription objectDescription);
	}

	/// <summary>
	/// Implemented by a control that can supply a graphics device for editor previews.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface INBaseControl
	{
		NGraphicsDeviceBase CreatePreviewDevice();
	}
}
