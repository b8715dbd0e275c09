/*
 * Opens and closes a global context for API use: Open runs the base template with no Sage Drive
 * lock, and OpenInternal first points interop at the global database and obtains an API product
 * license, so a license failure stops the open before the base open runs.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Domain
{
    public sealed class APIGlobalContext : GlobalContextExternal, IDisposable
    {
        public APIGlobalContext()
            : base(LicenseUseType.APIUser)
        {
            UserName = ContextId.ToString();
        }

        public void Open()
        {
            OpenTemplateMethod(false);
        }
        
        public void Close()
        {
            CloseTemplateMethod();
        }

        protected override void OpenInternal(bool sageDriveHoldLock = false)
        {
            try
            {
                GeneralInterop.SetGlobalDBName(ServerName, DBName);
                ProductLicense =
                    Zenvato.Domain.Factories.ProductLicenseFactory.CreateAPILicense(this);
            }
            catch (Zenvato.BusinessLogic.LicenseNotAvailableException e)
            {
                // Rethrows the business-logic license exception as the domain type, carrying only
                // its message.
                throw new Zenvato.Domain.Exceptions.LicenseNotAvailableException(e.Message);    
            }

            base.OpenInternal(sageDriveHoldLock);
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard makes a repeated Dispose call skip both Close and base
            // disposal.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    Close();
                }

                base.Dispose(disposing);
            }
        }
    }
}
