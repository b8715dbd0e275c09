// Stands in for the COM interop assembly of the program's transaction store (PTWeb type library):
// only the types and members that 101 uses.
using System;
namespace Interop.PTWeb
{
    public enum tag_ptSTORAGE_STGC { ptSTORAGE_STGC_DEFAULT = 0, ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4 }
    public interface TxSourceElement { }
    public interface TxSourceCollection { }
    public interface TxSourceAnnotation { }
    public interface TxSourceAnnotationCollection { }
    public interface TxSourceStream { }
    public interface TxSourceStorage { }
    public interface TxServiceStream { }
    public interface TxServiceStorage { }
    public interface TxSourceProxy { }
    public interface TxSourceApplication { }
    public interface TxSync { }
    public interface PIMWireTransfer { }
    public class TxSourceApplicationClass : TxSourceApplication { }
    public class PIMWireTransferClass : PIMWireTransfer { }
}
