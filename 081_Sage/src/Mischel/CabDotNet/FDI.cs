/*
 * Declares the handler signature for events that carry FdiDecryptEventArgs.
 */
namespace Mischel.CabDotNet
{
    public delegate void DecryptEventHandler(object sender, FdiDecryptEventArgs e);
}
