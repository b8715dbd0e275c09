using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>What a package holds: the engine that takes it in, for which dataset, and its resources.</summary>
    public class PackageManifest
    {
        public string EngineType { get; set; }
        public string Dataset { get; set; }
        public DateTime Created { get; set; }
        public List<PackageResource> Resources { get; set; } = new List<PackageResource>();
    }

    /// <summary>One list of objects in a package ("data/&lt;name&gt;.json"), with its key property.</summary>
    public class PackageResource
    {
        public string Name { get; set; }
        public string Key { get; set; }
        public List<string> Properties { get; set; } = new List<string>();
        public int Count { get; set; }
    }

    /// <summary>
    /// A package file: a zip archive with "manifest.json" and one JSON array per resource under
    /// "data/". A new package is written when it is disposed.
    /// </summary>
    public class EnginePackage : IDisposable
    {
        private const string ManifestEntry = "manifest.json";
        private readonly string _path;
        private readonly bool _writing;
        private readonly Dictionary<string, JArray> _data = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);

        private EnginePackage(string path, PackageManifest manifest, bool writing)
        {
            _path = path;
            Manifest = manifest;
            _writing = writing;
        }

        public PackageManifest Manifest { get; private set; }
        public string Path { get { return _path; } }

        public static EnginePackage Create(string path)
        {
            // The manifest names the engine that takes the package in, so a run given only the
            // package imports it.
            return new EnginePackage(path, new PackageManifest { EngineType = EngineType.TargetEngine.ToString(), Created = DateTime.UtcNow }, true);
        }

        public static EnginePackage Open(string path)
        {
            var package = new EnginePackage(path, ReadManifest(path), false);
            using (var zip = ZipFile.OpenRead(path))
            {
                foreach (var resource in package.Manifest.Resources)
                {
                    var entry = zip.GetEntry("data/" + resource.Name + ".json");
                    if (entry == null)
                        throw new InvalidDataException(string.Format("The package has no data for '{0}'.", resource.Name));
                    using (var reader = new StreamReader(entry.Open()))
                        package._data[resource.Name] = JArray.Parse(reader.ReadToEnd());
                }
            }
            return package;
        }

        public static PackageManifest ReadManifest(string path)
        {
            using (var zip = ZipFile.OpenRead(path))
            {
                var entry = zip.GetEntry(ManifestEntry);
                if (entry == null)
                    throw new InvalidDataException(string.Format("'{0}' is not a package: it has no manifest.", path));
                using (var reader = new StreamReader(entry.Open()))
                    return JsonConvert.DeserializeObject<PackageManifest>(reader.ReadToEnd());
            }
        }

        /// <summary>Adds (or replaces) a resource and its objects.</summary>
        public void Add(PackageResource resource, IEnumerable<JObject> objects)
        {
            var array = new JArray(objects);
            resource.Count = array.Count;
            Manifest.Resources.RemoveAll(r => string.Equals(r.Name, resource.Name, StringComparison.OrdinalIgnoreCase));
            Manifest.Resources.Add(resource);
            _data[resource.Name] = array;
        }

        public IEnumerable<JObject> GetObjects(string resourceName)
        {
            JArray array;
            return _data.TryGetValue(resourceName, out array) ? array.Cast<JObject>() : Enumerable.Empty<JObject>();
        }

        public void Dispose()
        {
            if (!_writing)
                return;
            string folder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_path));
            Directory.CreateDirectory(folder);
            if (File.Exists(_path))
                File.Delete(_path);
            using (var zip = ZipFile.Open(_path, ZipArchiveMode.Create))
            {
                Write(zip, ManifestEntry, JsonConvert.SerializeObject(Manifest, Formatting.Indented));
                foreach (var item in _data)
                    Write(zip, "data/" + item.Key + ".json", item.Value.ToString(Formatting.Indented));
            }
        }

        private static void Write(ZipArchive zip, string name, string text)
        {
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(text);
        }
    }
}
