/*
 * Holds one process-wide static flag that starts true and can be changed by any caller.
 */
namespace Sage.DALRONO.RALNONO.Framework.Common
{
    public static class HostApplication
    {
        private static bool s_IsZenvato = true;

        public static bool IsZenvato
        {
            get { return s_IsZenvato; }
            set { s_IsZenvato = value; }
        }
    }
}
