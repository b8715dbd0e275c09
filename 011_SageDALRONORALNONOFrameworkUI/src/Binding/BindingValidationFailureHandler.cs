/*
 * Signature for callbacks told that a binding validation failed.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	public delegate void BindingValidationFailureHandler(object sender, BindingValidationFailureEventArgs args);
}
