/*
 * Declares a COM contract whose AddNode takes an XML string and returns a bool, plus a read-only
 * Exception property.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [ComVisible(false)]
    public delegate void AddNodeDelegate(AddNodeArgs args);

    [Guid("4C10263A-05E9-4248-980F-8B5B1CB246DE")]
    public interface IExportAdapter
    {
        [DispId(1)]
        bool AddNode(string sXml);
        
        Exception AddNodeError { [DispId(2)] get; }
    }
}
