/*
 * Declares the handler signature that events passing a DocumentItemEventArgs payload with a sender
 * expect.
 */
namespace TalviVel.UI
{
    public delegate void DocumentItemEventHandler(object sender, DocumentItemEventArgs e);
}
