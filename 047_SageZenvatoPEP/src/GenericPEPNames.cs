/*
 * Holds fixed strings for the PEP code: the default application ID used when the registry has no
 * override, and three assembly file names.
 */
using System;

namespace Sage.Zenvato.PEP
{
    public class GenericPEPNames
    {
        public static readonly string PEACTHREE_APPLICATION_ID = "YOUR_PEP_APPLICATION_ID";
        public static readonly string CLIENT_ASSEMBLY = "Sage.PEP.Client.dll";
        public static readonly string ENVIRONMENT_ASSEMBLY = "Sage.PEP.Environment.dll";
        public static readonly string ENVIRONMENT_INTERFACE_ASSEMBLY = "Sage.PEP.Environment.Interface.dll";
    }
}
