/*
 * Defines a reversible step: Execute applies it, Undo reverses it, and Description labels it in
 * logs.
 */
namespace VallaBex.Commands
{
    public interface ICommand
    {
        void Execute();
        void Undo();
        string Description { get; }
    }
}
