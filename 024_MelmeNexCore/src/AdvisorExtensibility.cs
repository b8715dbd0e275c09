/*
 * Builds a MEF container from extension assemblies and composes them into the component.
 * Initialize first runs the base lifecycle, then asks the subclass for candidate files through
 * GetAssemblyExtensions. It loads each file that passes the strong-name and signing checks, wraps
 * it in an AssemblyCatalog inside one AggregateCatalog, and composes this object against that
 * catalog. PostComposeExtensions runs only after composition succeeds. Load and composition
 * failures are traced and swallowed, so Initialize returns normally even when no extension was
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;
using System.IO;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using MelmeNex.Shared.SecurityHelper;

namespace MelmeNex.Core
{
    public abstract class AdvisorExtensibility : AdvisorComponentBase
    {
        /// <summary>
        /// May return null, in which case nothing is loaded and composition runs against an empty
        /// catalog.
        /// </summary>
        protected abstract FileInfo[] GetAssemblyExtensions();

        protected abstract void PostComposeExtensions();

        public override void Initialize(AdvisorSystem System)
        {
            // Tally up the initialization...
            if (CurrentState == State.Shutdown)
            {
                // With the default PerformIntitialize, this sets the state to Stopped and raises
                // InitializeComplete before extensions are composed, so InitializeComplete
                // handlers run before any imports are satisfied.
                base.Initialize(System);
                ComposeExtensionsInternal();
            }
        }

        /// <summary>
        /// Created once per instance; each compose only adds catalogs to it.
        /// </summary>
        protected AggregateCatalog m_providerCatalog = new AggregateCatalog();
        protected CompositionContainer m_container = null;

        protected virtual void ComposeExtensionsInternal()
        {
            try
            {
                // Per-file errors are caught inside LoadAssemblyExtensions. Anything that escapes
                // is logged here and does not stop composition, and the container below is built
                // on whatever catalogs were added before the failure.
                RetrieveAssemblySettings();
            }
            catch (FileLoadException loadEx)
            {
                AdvisorTraceSource.Instance.TraceError("<Load exception> Assembly not found. Message: " + loadEx.Message);
            }
            catch (FileNotFoundException)
            {
                AdvisorTraceSource.Instance.TraceError("<Not Found> exception. Assembly not found.");
            }
            catch (Exception genEx)
            {
                // Unlike the two cases above, any other exception is traced only at debug level.
                AdvisorTraceSource.Instance.TraceDebug("Exception Failure loading. Message: " + genEx.Message);
            }

            m_container = new CompositionContainer(m_providerCatalog);
            try
            {
                // Satisfies the imports declared on this instance, including those of derived
                // classes, from the catalog's exports; a failure skips PostComposeExtensions.
                m_container.ComposeParts(this);
                PostComposeExtensions();
            }
            catch (CompositionException compositionException)
            {
                string message = compositionException.Message;
                AdvisorTraceSource.Instance.TraceError("Failed composition due to the following error: " + message + ".");
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceError("Failed composition due to the following error: " + e.Message + ".");
            }

        }

        /// <summary>
        /// Refilled from AdvisorSystem.Instance on every call to LoadAssemblyExtensions.
        /// </summary>
        private byte[] m_hostPublicToken;
        private X509Certificate m_hostCertificate;

        private void RetrieveAssemblySettings()
        {
            FileInfo[] assemblySettings = GetAssemblyExtensions();

            if (assemblySettings != null)
            {
                Assembly[] assemblies = LoadAssemblyExtensions(assemblySettings);

                if (assemblies != null && assemblies.Length > 0)
                {
                    foreach (Assembly assembly in assemblies)
                    {
                        AddAssemblyToCatalog(assembly);
                    }
                }
            }

        }

        /// <summary>
        /// Assembles the assemblies to be used in the catalog. Host application needs to provide the token and certificate.
        /// </summary>
        private Assembly[] LoadAssemblyExtensions(FileInfo[] assemblyLocations)
        {
            // Signer certificate of this core assembly's first module; extensions that share this
            // assembly's public key token must pass Authenticode verification against it.
            X509Certificate certificateFromCommonDLL = Assembly.GetExecutingAssembly().GetModules()[0].GetSignerCertificate();
            m_hostPublicToken = AdvisorSystem.Instance.HostPublicKeyToken;
            m_hostCertificate = AdvisorSystem.Instance.HostCertificate;

            List<Assembly> filteredAssemblies = new List<Assembly>();

            foreach (FileInfo fi in assemblyLocations)
            {
                try
                {
                    bool isCommonCertValidated = false;
                    bool isHostCertValidated = false;
                    bool isValidToLoad = false;
                    Assembly loadedAssembly;
                    StrongNameHelper snHelper = new StrongNameHelper();

                    // if assembly is signed strongly, validate it
                    bool isStronglyNamed = snHelper.ValidateStrongNameSignature(fi.FullName);

                    // Files that fail the strong-name check are skipped without being loaded or
                    // traced.
                    if (isStronglyNamed)
                    {
                        // The assembly is loaded before the token and certificate checks, so a
                        // later rejection only keeps it out of the returned list.
                        loadedAssembly = Assembly.LoadFile(fi.FullName);
                        // Tokens are checked in order: first this core assembly's own token, then
                        // the host's. A token that matches neither leaves isValidToLoad false, and
                        // the file is reported as not signed correctly.
                        if (snHelper.ComparePublicKeyTokens(Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken(), loadedAssembly.GetName().GetPublicKeyToken()))
                        {
                            isCommonCertValidated = AuthenticodeHelper.VerifyAuthenticodeSigning(certificateFromCommonDLL, loadedAssembly);
                            if (isCommonCertValidated)
                            {
                                isValidToLoad = true;
                            }
                        }
                        else if (snHelper.ComparePublicKeyTokens(m_hostPublicToken, loadedAssembly.GetName().GetPublicKeyToken()))
                        {
                            isHostCertValidated = AuthenticodeHelper.VerifyAuthenticodeSigning(m_hostCertificate, loadedAssembly);
                            // A host-token assembly is accepted when verification against the host
                            // certificate succeeds, or when the host supplied a null certificate,
                            // whatever the verification returned.
                            if (isHostCertValidated || m_hostCertificate == null)
                            {
                                isValidToLoad = true;
                            }
                            else
                            {
                                AdvisorTraceSource.Instance.TraceError("Specified assembly " + fi.FullName + " did not have a certificate matching the certificate provided by the Host app.");
                            }
                        }

                        if (isValidToLoad)
                        {
                            AdvisorTraceSource.Instance.TraceInfo(string.Format("Loading '{0}' from {1}.", fi.Name, Path.GetDirectoryName(fi.FullName)));
                            filteredAssemblies.Add(loadedAssembly);
                        }
                        else
                        {
                            loadedAssembly = null;
                            AdvisorTraceSource.Instance.TraceError("Specified assembly " + fi.FullName + " is not signed correctly.");
                        }
                    }
                }
                catch (FileLoadException loadEx)
                {
                    // Exceptions are caught per file, so one bad file does not stop the remaining
                    // files from loading.
                    AdvisorTraceSource.Instance.TraceError("Assembly did not load properly. Message: " + loadEx.Message);
                }
                catch (FileNotFoundException)
                {
                    AdvisorTraceSource.Instance.TraceError(string.Format("Assembly, {0}, not found.", fi));
                }
                catch (Exception genEx)
                {
                    AdvisorTraceSource.Instance.TraceError(string.Format("Exception failure loading: {0} Message: {1}", fi.Name, genEx.Message));
                }
            }
            // Never null; empty when no file passed the checks.
            return filteredAssemblies.ToArray();
        }

        private void AddAssemblyToCatalog(Assembly providerAssembly)
        {
            if (providerAssembly != null)
            {
                AssemblyCatalog assemblyCatalog = new AssemblyCatalog(providerAssembly);
                m_providerCatalog.Catalogs.Add(assemblyCatalog);
            }
        }

    }
}
