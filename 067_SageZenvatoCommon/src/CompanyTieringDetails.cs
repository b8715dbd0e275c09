/*
 * Holds static company tiering state: an event, raised through OnDisplayCompanyTiering only when a
 * handler is subscribed, and a read-only flag that DisplayCompanyTieringEventArgs reads back.
 */
using System;

namespace Sage.Zenvato.Common
{
    public static class CompanyTieringDetails
    {
        public static event System.EventHandler<DisplayCompanyTieringEventArgs> DisplayCompanyTiering;

        public static void OnDisplayCompanyTiering(Object sender, DisplayCompanyTieringEventArgs e)
        {
            if(DisplayCompanyTiering != null)
            {
                DisplayCompanyTiering(sender, e);
            }
        }

        public static bool CompanyOpenReadOnly
        {
            get; set;
        }
    }
}
