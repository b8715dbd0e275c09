// Stands in for the COM interop assembly of the program's transaction store (the PTWeb type library
// and its server), only the types and members that 101 uses. The store is real: an element carries
// named annotations and data (an XML string or a collection of elements); a storage file holds named
// streams, each with one root element, and is kept as one XML file (Commit writes it); a service
// storage keeps named sync streams of entity checksums in the same file. The wire transfer and the
// transaction-centre proxy need the internet servers, which are not reached here: every send fails.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Interop.PTWeb
{
    public enum tag_ptSTORAGE_STGC { ptSTORAGE_STGC_DEFAULT = 0, ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4 }

    public interface TxSourceAnnotation
    {
        string Name { get; }
        string Value { get; set; }
    }

    public interface TxSourceAnnotationCollection : IEnumerable
    {
        TxSourceAnnotation Add(string name, string value);
        TxSourceAnnotation Item(string name);
        void Remove(string name);
        int count { get; }
    }

    public interface TxSourceElement
    {
        TxSourceAnnotationCollection Annotations { get; }
        object data { get; set; }
        TxSourceCollection parent { get; }
        string Xml { get; }
        void loadXML(string xml);
    }

    public interface TxSourceCollection : IEnumerable
    {
        TxSourceElement parent { get; }
        int count { get; }
        TxSourceElement Item(int index);
        TxSourceElement Add(TxSourceElement element);
        void Remove(TxSourceElement element);
    }

    public interface TxSourceStream
    {
        string Description { get; }
        TxSourceElement element { get; set; }
    }

    public interface TxSourceStreamCollection : IEnumerable
    {
        TxSourceStream Add(string description, TxSourceElement element);
        int count { get; }
    }

    public interface TxServiceStream
    {
        string Name { get; }
    }

    public interface TxServiceStorage
    {
        TxServiceStream OpenStream(string name);
    }

    public interface TxSourceStorage
    {
        void OpenStorage(string fileName);
        TxSourceStreamCollection Streams { get; }
        void Commit(tag_ptSTORAGE_STGC flags);
        TxServiceStorage OpenServiceStorage(string serviceID);
    }

    public interface TxSync
    {
        TxServiceStream Stream { get; set; }
        string CalcCRC(string entity);
        void ClearEntry(int entityType, string localKey, string serverKey, string elementXml);
    }

    public interface WireTransfer
    {
        object Transfer { get; set; }
        string HttpMethod { get; set; }
        void Open(string url);
    }

    public interface PIMWireTransfer : WireTransfer { }

    public interface TxSourceProxy
    {
        WireTransfer WireConnection { get; set; }
        TxSourceElement Custom(string request, string command, string options, TxSourceElement element);
    }

    public interface TxSourceApplication
    {
        TxSourceElement CreateTxSourceElement();
        TxSourceCollection CreateTxSourceCollection();
        TxSourceStorage CreateTxSourceStorage();
        TxSync CreateTxSync();
        TxSourceProxy CreateTxSourceProxy();
    }

    public class TxSourceApplicationClass : TxSourceApplication
    {
        public TxSourceElement CreateTxSourceElement() { return new Element(); }
        public TxSourceCollection CreateTxSourceCollection() { return new Collection(); }
        public TxSourceStorage CreateTxSourceStorage() { return new Storage(); }
        public TxSync CreateTxSync() { return new Sync(); }
        public TxSourceProxy CreateTxSourceProxy() { return new Proxy(); }
    }

    public class PIMWireTransferClass : PIMWireTransfer
    {
        public object Transfer { get; set; }
        public string HttpMethod { get; set; }
        public string Url { get; private set; }
        public void Open(string url) { Url = url; }
    }

    internal static class TxXml
    {
        public const string Ns = "urn:ptweb-txsource";

        public static XmlElement Write(XmlDocument doc, TxSourceElement element)
        {
            XmlElement node = doc.CreateElement("tx", "element", Ns);
            foreach (TxSourceAnnotation a in element.Annotations)
            {
                XmlElement ann = doc.CreateElement("tx", "annotation", Ns);
                ann.SetAttribute("name", a.Name);
                ann.SetAttribute("value", a.Value);
                node.AppendChild(ann);
            }
            TxSourceCollection collection = element.data as TxSourceCollection;
            if (collection != null)
            {
                XmlElement coll = doc.CreateElement("tx", "collection", Ns);
                foreach (TxSourceElement child in collection)
                    coll.AppendChild(Write(doc, child));
                node.AppendChild(coll);
            }
            else if (element.data != null)
            {
                XmlElement data = doc.CreateElement("tx", "data", Ns);
                data.InnerText = Convert.ToString(element.data);
                node.AppendChild(data);
            }
            return node;
        }

        public static void Read(XmlElement node, Element element)
        {
            element.Clear();
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement e = child as XmlElement;
                if (e == null || e.NamespaceURI != Ns)
                    continue;
                if (e.LocalName == "annotation")
                    element.Annotations.Add(e.GetAttribute("name"), e.GetAttribute("value"));
                else if (e.LocalName == "data")
                    element.data = e.InnerText;
                else if (e.LocalName == "collection")
                {
                    Collection collection = new Collection();
                    foreach (XmlNode c in e.ChildNodes)
                    {
                        XmlElement ce = c as XmlElement;
                        if (ce != null && ce.LocalName == "element")
                        {
                            Element item = new Element();
                            Read(ce, item);
                            collection.Add(item);
                        }
                    }
                    element.data = collection;
                }
            }
        }
    }

    internal class Annotation : TxSourceAnnotation
    {
        public Annotation(string name, string value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public string Value { get; set; }
    }

    internal class Annotations : TxSourceAnnotationCollection
    {
        private readonly List<Annotation> m_items = new List<Annotation>();

        public TxSourceAnnotation Add(string name, string value)
        {
            Annotation existing = m_items.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                existing.Value = value;
                return existing;
            }
            Annotation added = new Annotation(name, value);
            m_items.Add(added);
            return added;
        }

        public TxSourceAnnotation Item(string name)
        {
            Annotation found = m_items.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
                throw new COMException("No annotation named " + name + ".");
            return found;
        }

        public void Remove(string name) { m_items.RemoveAll(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public int count { get { return m_items.Count; } }
        public void Clear() { m_items.Clear(); }
        public IEnumerator GetEnumerator() { return m_items.ToArray().GetEnumerator(); }
    }

    internal class Element : TxSourceElement
    {
        private readonly Annotations m_annotations = new Annotations();
        private object m_data;

        public TxSourceAnnotationCollection Annotations { get { return m_annotations; } }
        public Collection Parent { get; set; }
        public TxSourceCollection parent { get { return Parent; } }

        public object data
        {
            get { return m_data; }
            set
            {
                Collection collection = value as Collection;
                if (collection != null)
                    collection.Owner = this;
                m_data = value;
            }
        }

        public string Xml
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(TxXml.Write(doc, this));
                return doc.OuterXml;
            }
        }

        public void loadXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            TxXml.Read(doc.DocumentElement, this);
        }

        public void Clear()
        {
            m_annotations.Clear();
            m_data = null;
        }
    }

    internal class Collection : TxSourceCollection
    {
        private readonly List<Element> m_items = new List<Element>();

        public Element Owner { get; set; }
        public TxSourceElement parent { get { return Owner; } }
        public int count { get { return m_items.Count; } }

        public TxSourceElement Item(int index)
        {
            if (index < 0 || index >= m_items.Count)
                throw new COMException("Index out of range.");
            return m_items[index];
        }

        public TxSourceElement Add(TxSourceElement element)
        {
            Element item = (Element)element;
            if (item.Parent != null)
                item.Parent.Remove(item);
            item.Parent = this;
            m_items.Add(item);
            return item;
        }

        public void Remove(TxSourceElement element)
        {
            Element item = (Element)element;
            if (m_items.Remove(item))
                item.Parent = null;
        }

        public IEnumerator GetEnumerator() { return m_items.ToArray().GetEnumerator(); }
    }

    internal class Stream : TxSourceStream
    {
        public Stream(string description, TxSourceElement element) { Description = description; this.element = element; }
        public string Description { get; private set; }
        public TxSourceElement element { get; set; }
    }

    internal class Streams : TxSourceStreamCollection
    {
        public readonly List<Stream> Items = new List<Stream>();

        public TxSourceStream Add(string description, TxSourceElement element)
        {
            Items.RemoveAll(s => string.Equals(s.Description, description, StringComparison.OrdinalIgnoreCase));
            Stream stream = new Stream(description, element);
            Items.Add(stream);
            return stream;
        }

        public int count { get { return Items.Count; } }
        public IEnumerator GetEnumerator() { return Items.ToArray().GetEnumerator(); }
    }

    internal class ServiceStream : TxServiceStream
    {
        public ServiceStream(string name) { Name = name; }
        public string Name { get; private set; }
        public readonly Dictionary<string, string> Entries = new Dictionary<string, string>();
    }

    internal class ServiceStorage : TxServiceStorage
    {
        public readonly Dictionary<string, ServiceStream> StreamsByName = new Dictionary<string, ServiceStream>(StringComparer.OrdinalIgnoreCase);

        public TxServiceStream OpenStream(string name)
        {
            ServiceStream stream;
            if (!StreamsByName.TryGetValue(name, out stream))
                StreamsByName[name] = stream = new ServiceStream(name);
            return stream;
        }
    }

    internal class Storage : TxSourceStorage
    {
        private readonly Streams m_streams = new Streams();
        private readonly Dictionary<string, ServiceStorage> m_services = new Dictionary<string, ServiceStorage>(StringComparer.OrdinalIgnoreCase);
        private string m_fileName;

        public TxSourceStreamCollection Streams { get { return m_streams; } }

        public void OpenStorage(string fileName)
        {
            m_fileName = fileName;
            m_streams.Items.Clear();
            m_services.Clear();
            if (!File.Exists(fileName))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement s in doc.DocumentElement.SelectNodes("stream"))
            {
                Element root = new Element();
                XmlElement e = s.FirstChild as XmlElement;
                if (e != null)
                    TxXml.Read(e, root);
                m_streams.Add(s.GetAttribute("description"), root);
            }
            foreach (XmlElement svc in doc.DocumentElement.SelectNodes("service"))
            {
                ServiceStorage service = (ServiceStorage)OpenServiceStorage(svc.GetAttribute("id"));
                foreach (XmlElement st in svc.SelectNodes("sync"))
                {
                    ServiceStream stream = (ServiceStream)service.OpenStream(st.GetAttribute("name"));
                    foreach (XmlElement entry in st.SelectNodes("entry"))
                        stream.Entries[entry.GetAttribute("key")] = entry.GetAttribute("crc");
                }
            }
        }

        public void Commit(tag_ptSTORAGE_STGC flags)
        {
            if (m_fileName == null)
                throw new COMException("The storage is not open.");
            XmlDocument doc = new XmlDocument();
            XmlElement rootNode = doc.CreateElement("storage");
            doc.AppendChild(rootNode);
            foreach (Stream s in m_streams.Items)
            {
                XmlElement node = doc.CreateElement("stream");
                node.SetAttribute("description", s.Description);
                if (s.element != null)
                    node.AppendChild(TxXml.Write(doc, s.element));
                rootNode.AppendChild(node);
            }
            foreach (KeyValuePair<string, ServiceStorage> svc in m_services)
            {
                XmlElement node = doc.CreateElement("service");
                node.SetAttribute("id", svc.Key);
                foreach (ServiceStream st in svc.Value.StreamsByName.Values)
                {
                    XmlElement sync = doc.CreateElement("sync");
                    sync.SetAttribute("name", st.Name);
                    foreach (KeyValuePair<string, string> entry in st.Entries)
                    {
                        XmlElement e = doc.CreateElement("entry");
                        e.SetAttribute("key", entry.Key);
                        e.SetAttribute("crc", entry.Value);
                        sync.AppendChild(e);
                    }
                    node.AppendChild(sync);
                }
                rootNode.AppendChild(node);
            }
            doc.Save(m_fileName);
        }

        public TxServiceStorage OpenServiceStorage(string serviceID)
        {
            ServiceStorage service;
            if (!m_services.TryGetValue(serviceID, out service))
                m_services[serviceID] = service = new ServiceStorage();
            return service;
        }
    }

    internal class Sync : TxSync
    {
        public TxServiceStream Stream { get; set; }

        public string CalcCRC(string entity)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(entity ?? string.Empty))).Replace("-", string.Empty);
        }

        public void ClearEntry(int entityType, string localKey, string serverKey, string elementXml)
        {
            ServiceStream stream = Stream as ServiceStream;
            if (stream == null)
                throw new COMException("No sync stream is open.");
            stream.Entries.Remove(entityType + "|" + localKey + "|" + serverKey);
        }
    }

    internal class Proxy : TxSourceProxy
    {
        public WireTransfer WireConnection { get; set; }

        public TxSourceElement Custom(string request, string command, string options, TxSourceElement element)
        {
            string url = WireConnection is PIMWireTransferClass ? ((PIMWireTransferClass)WireConnection).Url : null;
            throw new COMException("The transaction server " + (url ?? string.Empty) + " could not be reached.");
        }
    }
}
