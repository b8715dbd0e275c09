/*
 * Wraps creation of one directory as an undoable command; Undo deletes just that directory, which
 * must be empty by then.
 */
using System.IO;

namespace VallaBex.Commands
{
    public class CreateDirectoryCommand : ICommand
    {
        private string _path;
        public CreateDirectoryCommand(string path)
        {
            _path = path;
        }

        public void Execute()
        {
            Directory.CreateDirectory(_path);
        }

        public void Undo()
        {
            Directory.Delete(_path);
        }

        public string Description
        {
            get { return $"Create directory [{_path}]"; }
        }
    }
}
