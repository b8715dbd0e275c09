using System;

namespace DiagnosticTest
{
    /// <summary>
    /// Contains a pointer to a null-terminated string that specifies a universal 
    /// resource identifier (UNC) name of a network resource.
    /// </summary>
    public struct UNIVERSAL_NAME_INFO
    {
        /// <summary>
        /// Pointer to a null-terminated string that specifies a UNC name of 
        /// a network resource.
        /// </summary>
        public String lpUniversalName;
    }
}
