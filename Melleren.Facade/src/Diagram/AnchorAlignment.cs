/*
 * Side an anchor is aligned to; zero means not aligned.
 */
namespace Melleren.Facade.Diagram
{
  public enum AnchorAlignment
  {
    NotAligned = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
    Left = 4
  }
}
