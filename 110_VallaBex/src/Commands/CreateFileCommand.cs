/*
 * Writes a byte array to one file as an undoable command. Undo writes back the file's earlier
 * bytes, or deletes the file if it did not exist before.
 */
using System.IO;

namespace VallaBex.Commands
{
    public class CreateFileCommand : ICommand
    {
        private string _fileName;
        private byte[] _data;
        private byte[] _previousData;
        public CreateFileCommand(string fileName, byte[] data)
        {
            _fileName = fileName;
            _data = data;
        }

        public void Execute()
        {
            // Any existing file's contents are kept so that Undo can restore them.
            _previousData = File.Exists(_fileName) ? File.ReadAllBytes(_fileName) : null;
            File.WriteAllBytes(_fileName, _data);
        }

        /// <summary>
        /// If Undo runs without a prior Execute, _previousData is null and the file is deleted.
        /// </summary>
        public void Undo()
        {
            if (_previousData != null)
                File.WriteAllBytes(_fileName, _previousData);
            else
                File.Delete(_fileName);
        }

        public string Description
        {
            get { return $"Create file [{_fileName}]"; }
        }
    }
}
