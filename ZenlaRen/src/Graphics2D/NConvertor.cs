using System.Drawing;
using System.ComponentModel;


namespace ZenlaRen.Graphics2D
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum StretchMode : int
    {
          Width
        , Height
        , Both
    }

    /// <summary>
    /// These are bit flags: each value is a distinct bit, so several changes can be OR-ed together,
    /// and None means no change.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum ParserContextChange : int
    {
          None        = 0x00000000
        , Font        = 0x00000001
        , StringFormat= 0x00000002
        , FillEffect  = 0x00000004
        , Border      = 0x00000008
        , Shadow      = 0x00000010
        , FontType    = 0x00000020
        , ListStyle      = 0x00000040
        , ListNumber     = 0x00000080
    }

    /// <summary>
    /// CustomAngle is 0, and the fixed right-angle orientations follow from 1 to 4.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum ShapeOrientation : int
    {
        // Inside one value the order of the names matters: they stand sorted by value, and
        // Enum.ToString (on Mono a binary search over them) gives each value its own name, not an alias.
        CustomAngle,
        Deg0,
        DesignTime = Deg0,
        ro90 = Deg90,
        Deg90 = 2,
        Deg180,
        ro180 = Deg180,
        Deg270,
        YReflected,
        YReflected_ClockWise
    }

    /// <summary>
    /// Each name gives the two ends the elbow joins.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum TubeElbowType : int
    {
        TopToLeft ,
        BottomToRight,
        LeftToBottom,
        RightToTop
    }
}
