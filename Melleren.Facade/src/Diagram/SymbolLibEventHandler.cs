/*
 * Event handler signature carrying SymbolLibEventArgs, in the usual sender-and-arguments event
 * pattern.
 */
namespace Melleren.Facade.Diagram
{
  public delegate void SymbolLibEventHandler(object sender, SymbolLibEventArgs e);
}
