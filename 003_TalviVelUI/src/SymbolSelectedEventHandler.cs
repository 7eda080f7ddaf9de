/*
 * Declares the handler signature that events passing a SymbolSelectedEventArgs payload with a
 * sender expect.
 */
namespace TalviVel.UI
{
    public delegate void SymbolSelectedEventHandler(object sender, SymbolSelectedEventArgs e);
}
