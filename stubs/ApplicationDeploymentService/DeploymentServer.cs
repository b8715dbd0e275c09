// Stands in for the application-deployment web service (…/webservices/applicationdeployment/) that
// 116_ZenroFen's client calls. It serves the three GET routes the client uses from a folder on disk:
//   <root>/<appId>/deployment.json  the release on offer (Name, CurrentVersion, MinimumVersion, EntryPoint,
//                                   ReleaseNotes, SignedPackageDigest), as the publisher wrote it
//   <root>/<appId>/package/         the files of that release (the folder's top level)
//   <root>/<appId>/digests.txt      one line per file: "<file name><TAB><base64 RSA-SHA1 signature>"
// Routes: Applications/{id}/AvailableUpdate, Applications/{id}/Package, Applications/{id}/File/{fileId}/.
namespace ApplicationDeploymentService
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Json;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;

	[DataContract]
	public class Digest
	{
		[DataMember] public string Value { get; set; }
		[DataMember] public string Algorithm { get; set; }
	}

	[DataContract]
	public class Release
	{
		[DataMember] public string ID { get; set; }
		[DataMember] public string Name { get; set; }
		[DataMember] public string MinimumVersion { get; set; }
		[DataMember] public string CurrentVersion { get; set; }
		[DataMember] public string Uri { get; set; }
		[DataMember] public Digest SignedPackageDigest { get; set; }
		[DataMember] public string EntryPoint { get; set; }
		[DataMember] public string ReleaseNotes { get; set; }
	}

	[DataContract]
	public class PackageFile
	{
		[DataMember] public string ID { get; set; }
		[DataMember] public string FileName { get; set; }
		[DataMember] public Digest SignedDigest { get; set; }
		[DataMember] public string DestinationPath { get; set; }
		[DataMember] public long Size { get; set; }
		[DataMember] public string Uri { get; set; }
	}

	public class DeploymentServer : IDisposable
	{
		private readonly string _root;
		private readonly string _prefix;
		private readonly HttpListener _listener = new HttpListener();
		private Thread _thread;

		/// <param name="root">The folder holding one folder per application id.</param>
		/// <param name="prefix">For example http://127.0.0.1:18711/webservices/applicationdeployment/</param>
		public DeploymentServer(string root, string prefix)
		{
			_root = Path.GetFullPath(root);
			_prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
			_listener.Prefixes.Add(_prefix);
		}

		public void Start()
		{
			_listener.Start();
			_thread = new Thread(Serve) { IsBackground = true, Name = "DeploymentServer" };
			_thread.Start();
		}

		public void Dispose()
		{
			try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
		}

		private void Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = _listener.GetContext(); }
				catch (Exception) { return; }
				try { Handle(ctx); }
				catch (Exception ex) { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message)); }
			}
		}

		private void Handle(HttpListenerContext ctx)
		{
			// The part of the path below the prefix, e.g. Applications/SampleApp/File/<id>/
			string path = ctx.Request.Url.AbsolutePath;
			string basePath = new Uri(_prefix).AbsolutePath;
			string rel = path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? path.Substring(basePath.Length) : path;
			string[] seg = rel.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

			if (ctx.Request.HttpMethod != "GET" || seg.Length < 3 || seg[0] != "Applications" || !IsPlainName(seg[1]))
			{
				Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
				return;
			}
			string appDir = Path.Combine(_root, seg[1]);
			if (!Directory.Exists(appDir))
			{
				Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown application"));
				return;
			}

			if (seg.Length == 3 && seg[2] == "AvailableUpdate")
			{
				Release release;
				using (var s = File.OpenRead(Path.Combine(appDir, "deployment.json")))
				{
					release = (Release)new DataContractJsonSerializer(typeof(Release)).ReadObject(s);
				}
				release.ID = seg[1];
				release.Uri = _prefix + "Applications/" + Uri.EscapeDataString(seg[1]) + "/Package";
				SendJson(ctx, typeof(Release), release);
			}
			else if (seg.Length == 3 && seg[2] == "Package")
			{
				SendJson(ctx, typeof(List<PackageFile>), ListPackage(seg[1], appDir));
			}
			else if (seg.Length == 4 && seg[2] == "File")
			{
				PackageFile file = ListPackage(seg[1], appDir).FirstOrDefault(f => f.ID == seg[3]);
				if (file == null)
				{
					Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown file"));
					return;
				}
				Send(ctx, 200, "application/octet-stream", File.ReadAllBytes(Path.Combine(appDir, "package", file.FileName)));
			}
			else
			{
				Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
			}
		}

		/// <summary>The files of the package folder, each with its signed digest from digests.txt.</summary>
		private List<PackageFile> ListPackage(string appId, string appDir)
		{
			var digests = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string digestFile = Path.Combine(appDir, "digests.txt");
			if (File.Exists(digestFile))
			{
				foreach (var line in File.ReadAllLines(digestFile))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) digests[line.Substring(0, tab)] = line.Substring(tab + 1).Trim();
				}
			}

			var files = new List<PackageFile>();
			foreach (var f in Directory.GetFiles(Path.Combine(appDir, "package")).OrderBy(x => x, StringComparer.Ordinal))
			{
				string name = Path.GetFileName(f);
				string id = FileId(name);
				string sig;
				digests.TryGetValue(name, out sig);
				files.Add(new PackageFile
				{
					ID = id,
					FileName = name,
					SignedDigest = new Digest { Value = sig ?? "", Algorithm = "SHA1withRSA" },
					DestinationPath = "\\",
					Size = new FileInfo(f).Length,
					Uri = _prefix + "Applications/" + Uri.EscapeDataString(appId) + "/File/" + id + "/"
				});
			}
			return files;
		}

		/// <summary>A file's id: a GUID made from its name, so it stays the same between requests.</summary>
		private static string FileId(string name)
		{
			using (var md5 = MD5.Create())
			{
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name.ToLowerInvariant()))).ToString();
			}
		}

		private static bool IsPlainName(string s)
		{
			return s.Length > 0 && s.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && s != "." && s != ".." && s.IndexOf('\\') < 0;
		}

		private static void SendJson(HttpListenerContext ctx, Type type, object value)
		{
			using (var ms = new MemoryStream())
			{
				new DataContractJsonSerializer(type).WriteObject(ms, value);
				Send(ctx, 200, "application/json", ms.ToArray());
			}
		}

		private static void Send(HttpListenerContext ctx, int status, string contentType, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = contentType;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.OutputStream.Close();
		}
	}

	public static class Program
	{
		/// <summary>ApplicationDeploymentService.exe &lt;root folder&gt; [port]: serves on 127.0.0.1 until Enter.</summary>
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !Directory.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: ApplicationDeploymentService.exe <root folder> [port]");
				return 2;
			}
			string port = args.Length > 1 ? args[1] : "18711";
			string prefix = "http://127.0.0.1:" + port + "/webservices/applicationdeployment/";
			using (var server = new DeploymentServer(args[0], prefix))
			{
				server.Start();
				Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " at " + prefix + " (Enter stops)");
				Console.ReadLine();
			}
			return 0;
		}
	}
}
