/*
 * Parses the program's arguments in Initialize, which must run before any property is read. Two
 * arguments name a deployment file whose text is the application id and which must sit beside a
 * certificate named after that id. Three arguments with -register set the id directly and raise
 * the register flag. Any other count, or null arguments, throws.
 */
namespace ZenroFen
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using TordalorAppDeployInterfaces;

	public class CommandLineService : ICommandLineService
	{
		private string[] _args;
		private string _ApplicationId;
		private string _CertificatePath;
		private string _ApplicationDeploymentFileName;
		private bool _Register;

		public CommandLineService(string[] args)
		{
			_args = args;
		}

		public void Initialize()
		{
			if (_args == null)
			{
				throw new Exception("Invalid arguments.");
			}

			// The count includes args[0], which is never read, so a single real argument reaches
			// the two-argument case.
			switch (_args.Length)
			{
				case 2:
					_ApplicationDeploymentFileName = _args[1];
					if (!File.Exists(_ApplicationDeploymentFileName))
					{
						throw new Exception(string.Format("Invalid deployment file path {0}", _ApplicationDeploymentFileName));
					}

					_ApplicationId = File.ReadAllText(_ApplicationDeploymentFileName);
					if (_ApplicationId == null || _ApplicationId.Length == 0)
					{
						throw new Exception(string.Format("Invalid deployment file data {0}", _ApplicationDeploymentFileName));
					}

					// Example: C:\deploy\app.txt holding abc gives C:\deploy\abc.cer; the text is
					// used exactly as read, with no trimming.
					_CertificatePath = Path.Combine(Path.GetDirectoryName(_ApplicationDeploymentFileName), string.Format("{0}.cer", _ApplicationId));
					if (!File.Exists(_CertificatePath))
					{
						throw new Exception(string.Format("Invalid deployment certificate file path {0}", _CertificatePath));
					}

					break;
				case 3:
					// The comparison ignores case, so -REGISTER also matches; this path checks no
					// files and leaves both paths null.
					if (string.Compare(_args[1], "-register", true) != 0 )
					{
						throw new Exception("Invalid arguments.");
					}

					_Register = true;
					_ApplicationId = _args[2];
					break;
				default:
					throw new Exception("Invalid arguments.");
			}
		}

		public string ApplicationId
		{
			get { return _ApplicationId; }
		}

		public string CertificatePath
		{
			get { return _CertificatePath; }
		}

		public string ApplicationDeploymentFileName
		{
			get { return _ApplicationDeploymentFileName; }
		}

		public bool Register
		{
			get { return _Register; }
		}
	}
}
