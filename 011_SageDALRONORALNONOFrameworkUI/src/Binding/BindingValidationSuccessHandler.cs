/*
 * Signature for callbacks told that a binding validation succeeded.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	public delegate void BindingValidationSuccessHandler(object sender, BindingValidationSuccessEventArgs args);
}
