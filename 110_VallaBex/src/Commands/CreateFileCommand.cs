using System.IO;

namespace VallaBex.Commands
{
    /// <summary>
    /// Undoable write of one file's bytes.
    /// </summary>
    public class CreateFileCommand : ICommand
    {
        private string _fileName;
        private byte[] _data;
        public CreateFileCommand(string fileName, byte[] data)
        {
            _fileName = fileName;
            _data = data;
        }

        public void Execute()
        {
            // Any existing file is overwritten, and Undo deletes it rather than restoring it.
            File.WriteAllBytes(_fileName, _data);
        }

        public void Undo()
        {
            File.Delete(_fileName);
        }

        public string Description
        {
            get { return $"Create file [{_fileName}]"; }
        }
    }
}
