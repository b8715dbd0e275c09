/*
 * Exposes window identification through MEF as an IWindowIdentificationProviderFactory and
 * forwards each request to one lazily created WinIdentificationGenerator. The first call that
 * reaches the generator locks it in place, so a replacement generator has to be supplied through
 * SetWinIdGenerator before any identify call or any call to GetIdentificationGenerator.
 */
using System;
using MelmeNex.WindowMonitor.Types;
using System.ComponentModel.Composition;

namespace MelmeNex.ResourceIdentityProvider
{
    [Export(typeof(IWindowIdentificationProviderFactory))]
    public class IdentificationProvider: IWindowIdentificationProviderFactory
    {
        #region IWindowIdentificationProvider members

        private WinIdentificationGenerator idGenerator;
        private bool m_classLocked = false;

        public IWindowIdent IdentifyWindowWithFocus(IntPtr hwnd)
        {
            IWindowIdent ident = this.GetWinIdGenerator().GetFocusWinIdentification(hwnd);

            return ident;
        }

        public IWindowIdent IdentifyWindow(IntPtr hwnd)
        {
            IWindowIdent ident = this.GetWinIdGenerator().GetWinIdentification(hwnd);

            return ident;
        }

        /// <summary>
        /// Accepts only a WinIdentificationGenerator; any other object, or null, is refused with
        /// ArgumentNullException, and any call after the lock throws InvalidOperationException.
        /// </summary>
        public void SetWinIdGenerator(object identificationGenerator)
        {
            if (m_classLocked)
            {
                throw new InvalidOperationException("Cannot update id generator. generator is locked.");
            }

            WinIdentificationGenerator idGen = identificationGenerator as WinIdentificationGenerator;

            if (idGen == null)
            {
                throw new ArgumentNullException("Window Identification Generator");
            }

            this.idGenerator = idGen;
        }

        public object GetIdentificationGenerator()
        {
            return GetWinIdGenerator();
        }

        /// <summary>
        /// Sets the lock on every call, including the one that creates the default generator.
        /// </summary>
        internal WinIdentificationGenerator GetWinIdGenerator()
        {
            if (this.idGenerator == null)
            {
                this.idGenerator = new WinIdentificationGenerator();
            }

            m_classLocked = true;

            return this.idGenerator;
        }
        #endregion
    }

}
