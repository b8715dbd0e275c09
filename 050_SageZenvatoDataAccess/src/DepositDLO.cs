using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    public class DepositDLO : ZenvatoDLO
    {
        /// <summary>
        /// Gets the table name.
        /// </summary>
        /// <value>The table name.</value>
        public override string TableName
        {
            // TableName throws for deposits, so any base operation that builds SQL from the table
            // name fails for this DLO.
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Returns the DHO this DLO manages.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new DepositDHO();
        }

        /// <summary>
        /// Returns the column names to query against given a KeyInfo.
        /// </summary>
        /// <param name="key">The key to use when searching.</param>
        /// <returns>String array of column names.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            // Every key type maps to a single empty column name, so key lookups through this DLO
            // have no real column to match.
            return new string[] { "" };
        }

        #region Singleton

        private static object s_syncRoot = new object();
        private static volatile DepositDLO s_DLO;

        /// <summary>
        /// Gets an instance of this DLO, using the singleton pattern.
        /// </summary>
        public static DepositDLO Instance
        {
            get
            {
                // Double-checked locking: the volatile field makes the unlocked first read see a
                // fully built instance, and the second check inside the lock stops two threads
                // from both creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                            s_DLO = new DepositDLO();
                    }
                }
                return s_DLO;
            }
        }

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the DepositDLO class.
        /// </summary>
        public DepositDLO()
            : base()
        {
        }

        #endregion
    }
}
