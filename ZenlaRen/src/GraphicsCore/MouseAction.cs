/*
 * Values run from 0 to 6, one number per mouse action, with MouseDown as zero.
 */
namespace ZenlaRen.GraphicsCore
{
	using System;
	
	[Flags] 
    public enum MouseAction
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseLeave = 3,
        MouseEnter = 4,
        MouseHover = 5,
        MouseWheel = 6
    }
}
