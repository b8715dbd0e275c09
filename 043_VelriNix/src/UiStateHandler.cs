/*
 * Pairs a UiState with a pluggable method and runs that method on an entity, returning its result
 * as a bool.
 */
using VelriNix;

namespace VelriNix
{
    public class UiStateHandler
    {
        public UiState UiState { get; set; }
        public IPluggableMethod Method { get; set; }

        public UiStateHandler(UiState uiState, IPluggableMethod method)
        {
            UiState = uiState;
            Method = method;
        }

        public bool Run(object entity)
        {
            // A non-bool result makes this cast throw.
            return (bool) Method.Delegate(new object[] { entity });
        }
    }
}
