// Stands in for the interop assembly of the native host's help COM type library (PAWHELPLib).
// The parts only import its namespace and call none of its members, so it holds one empty type.
namespace PAWHELPLib
{
    public class PAWHelp
    {
    }
}
