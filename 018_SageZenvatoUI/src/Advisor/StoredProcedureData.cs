namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Query data for StoredProcedureService: the procedure definition to create, run and drop,
    /// plus a connection name.
    /// </summary>
    public class StoredProcedureData : MelmeNex.Old.Interfaces.ActionDataBase, MelmeNex.Old.Interfaces.IQueryData
    {
        public StoredProcedureData()
            :base()
        {
        }

        #region IQueryData Members

        public string Classification
        {
            get { return StoredProcedureService.Instance.Classification; }
            // Ignored so the classification always comes from the service.
            set { }
        }

        /// <summary>
        /// The name of the PTConnectionString to use. Use "PersonalInformation" to work with the Personal Info database
        /// </summary>
        public string ConnectionName { get; set; }

        #endregion

        #region Custom Members
        public AdvisorStoredProcedure StoredProcedure
        {
            get;
            set;
        }
        #endregion
    }
}
