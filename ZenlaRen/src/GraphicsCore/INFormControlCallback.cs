/*
 * Declares the calls a form control implementation answers: mouse events come in through the
 * FCC-suffixed methods, and the rest hand out the view and the chart, take notice of a view
 * change, report the control's size and switch its control styles.
 */
namespace ZenlaRen.GraphicsCore
{
    using System;
	using System.Windows.Forms;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public interface INFormControlCallback
	{
        // Mouse methods
	    void    OnMouseDownFCC(MouseEventArgs mouseEventArgs);
        void    OnMouseMoveFCC(MouseEventArgs mouseEventArgs);
        void    OnMouseUpFCC(MouseEventArgs mouseEventArgs);
        void    OnMouseWheelFCC(MouseEventArgs mouseEventArgs);
        void    OnMouseHoverFCC(System.EventArgs eventArgs);
        void    OnMouseEnterFCC(System.EventArgs eventArgs);
        void    OnMouseLeaveFCC(System.EventArgs eventArgs);
        
		
		NViewBase	 GetView();

		object GetChart();

		void	OnViewChange();

		System.Drawing.Size GetControlDimensions();

		void		SetControlStyles(ControlStyles flag, bool value);
	}
}
