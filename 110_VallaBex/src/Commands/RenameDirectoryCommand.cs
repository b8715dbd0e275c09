/*
 * Moves a directory to a new path as an undoable command. Undo moves it back, so the original path
 * must be free again and the new one still present.
 */
using System.IO;

namespace VallaBex.Commands
{
    public class RenameDirectoryCommand : ICommand
    {
        private string _src;
        private string _dest;

        public RenameDirectoryCommand(string src, string dest)
        {
            _src = src;
            _dest = dest;
        }

        public void Execute()
        {
            DirectoryInfo di = new DirectoryInfo(_src);
            di.MoveTo(_dest);
        }

        public void Undo()
        {
            DirectoryInfo di = new DirectoryInfo(_dest);
            di.MoveTo(_src);
        }

        public string Description
        {
            get { return $"Rename directory [{_src}] to [{_dest}]"; }
        }
    }
}
