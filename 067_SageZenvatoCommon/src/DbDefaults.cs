/*
 * Gathers database constants and shared settings: a query length cap, connection lifetimes,
 * reserved database names, a zero timestamp and a default connection name. The static constructor
 * runs once, before the class is first used, and reads the pooled connection lifetime from the
 * product's registry key under HKEY_LOCAL_MACHINE. If the key or its value is missing, the
 * 55-second default is used.
 */
using System;
using Microsoft.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.Common
{
    public class DbDefaults
    {
        public const int      MAX_QUERY_LENGTH          =          64000; // SQL allows up to like 65,535 characters. We don't want to be quite that aggressive, though.
        public const ushort   DEFAULT_CONNECTION_LIFETIME =          55; // Seconds the connection can be in use.  Session threads should all be set to 55.  50x3=150, <= libraries node limit of 300.
        /// <summary>
        /// This is a static field rather than a constant because its value is only known at run
        /// time.
        /// </summary>
        public static ushort  POOLED_CONNECTION_LIFETIME;       // Set from the registry in GetPooledConnectionLifetime().

        public const string GLOBAL_DB_NAME = "GLOBAL";
        public const string SYSTEM_DB_NAME = "SYSTEM";
        public const string DEFAULT_DB_NAME = "DEFAULT";

        static DbDefaults()
        {
            POOLED_CONNECTION_LIFETIME = GetPooledConnectionLifetime();
        }

        #region timestamps
        /// <summary>
        /// Year 1, January 1, at 12:00:00 noon.
        /// </summary>
        static private DateTime s_zeroTimeStampValue = new DateTime( 1, 1, 1, 12, 0, 0 );

        public static DateTime ZERO_TIMESTAMP_DATETIME
        {
            get { return new DateTime( DbDefaults.s_zeroTimeStampValue.Ticks ); }
        }

        public static string ZERO_TIMESTAMP
        {
            // Yields the quoted SQL literal '0001-01-01 12:00:00.000'.
            get { return "'" + s_zeroTimeStampValue.ToString( "yyyy-MM-dd HH:mm:ss.fff" ) + "'"; }
        }
        #endregion timestamps

        #region db naming
        static private string s_DefaultConnectionName = String.Empty;

        public static string DefaultConnectionName
        {
            get { return s_DefaultConnectionName; }
            // Null is stored as an empty string, so the getter never returns null.
            set
            {
                if( value != null )
                {
                    s_DefaultConnectionName = value;
                }
                else
                {
                    s_DefaultConnectionName = String.Empty;
                }
            }
        }
        #endregion db naming

        private static ushort GetPooledConnectionLifetime()
        {
            string prodRegKey = FlavorManager.GetProductRegKey();

            object lifetime = null;
            // OpenSubKey returns null when the key does not exist, which the check below handles.
            using( RegistryKey rkCompKey = Registry.LocalMachine.OpenSubKey( prodRegKey ) )
            {
                if( rkCompKey != null )
                {
                    lifetime = rkCompKey.GetValue( "PooledConnectionLifetime" );
                    rkCompKey.Close();
                }
            }

            ushort connectionLifetime = DEFAULT_CONNECTION_LIFETIME; 
            if( null != lifetime )
            {
                // A value that is not numeric, or lies outside 0 to 65535, makes Convert throw.
                // Because this runs inside the static constructor, that surfaces as a
                // TypeInitializationException.
                connectionLifetime = Convert.ToUInt16( lifetime );
            }

            return connectionLifetime;
        }
    }
}
