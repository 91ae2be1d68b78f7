/*
 * Values are 16-bit masks: Solid (0xFFFF) sets all sixteen bits, and ST_Solid aliases it.
 */
namespace ZenlaRen.GraphicsCore
{
    public enum LinePattern
    {
        Solid = 0xFFFF,
        Dot = 0x3333,
        Dash = 0xFF00,
        DashDot = 0xFF18,
        DashDotDot = 0xFF66,
        ST_Solid = Solid
    }
}
