/*
 * The names follow the members of System.Windows.Forms.Cursors, which the file imports; each value
 * is its position from zero, so reordering changes stored numbers.
 */
namespace ZenlaRen.GraphicsCore
{
    using System.Windows.Forms;

    public enum CursorType {
        Default, 
        AppStarting, 
        Arrow, 
        Cross, 
        Hand, 
        Help, 
        HSplit, 
        IBeam, 
        No, 
        NoMove2D,
        NoMoveHoriz, 
        NoMoveVert, 
        PanEast, 
        PanNE, 
        PanNorth, 
        PanNW, 
        PanSE, 
        PanSouth, 
        PanSW, 
        PanWest, 
        SizeAll, 
        SizeNESW, 
        SizeNS, 
        SizeNWSE, 
        SizeWE, 
        UpArrow, 
        VSplit, 
        WaitCursor  
    }
}
