/*
 * Builds the set of diagnostic tests by loading the assembly named in the "TestAssembly" app
 * setting and creating one instance of each concrete, non-generic class there that implements
 * IDiagnosticTest. The class named DiagnosticTestTemplate is skipped. The assembly is cached
 * statically, and each repository builds its own list once.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;

using DiagnosticTest;

namespace BradaNix
{
    class TestRepository
    {
        #region Fields

        List<IDiagnosticTest> m_diagnosticTestList;
        static Assembly m_testsLibraryAssembly = null;

        #endregion

        #region Properties

        public IEnumerable<IDiagnosticTest> DiagnosticTests
        {
            get
            {
                // The list is built on first access, and later accesses return the same instances.
                if (null == m_diagnosticTestList)
                {
                    Type[] types = TestsLibraryAssembly.GetTypes();
                    m_diagnosticTestList = new List<IDiagnosticTest>();
                    foreach (Type t in types)
                    {
                        // The interface check matches on the interface's simple name.
                        if (   t.IsClass
                            && !t.IsAbstract 
                            && !t.IsGenericType 
                            && null != t.GetInterface(typeof(IDiagnosticTest).Name) 
                            && t.Name != "DiagnosticTestTemplate")
                        {
                            // The empty type array asks for a public parameterless constructor. A
                            // matching class without one yields null here, and the Invoke below
                            // then throws.
                            ConstructorInfo ctor = t.GetConstructor(new Type[] {});
                            m_diagnosticTestList.Add((IDiagnosticTest)ctor.Invoke(null));
                        }
                    }
                }

                return m_diagnosticTestList;
            }
        }

        internal static Assembly TestsLibraryAssembly
        {
            get
            {
                // The static cache means the setting is read and the assembly loaded once per
                // process for all repositories.
                if (null == m_testsLibraryAssembly)
                {
                    string assemblyName = ConfigurationManager.AppSettings["TestAssembly"].ToString();

                    try
                    {
                        m_testsLibraryAssembly = Assembly.LoadFrom(assemblyName);
                    }
                    finally
                    {
                    }
                }

                return m_testsLibraryAssembly;
            }
        }

        #endregion
    }
}
