namespace Sage.Zenvato.DataTypes
{
    public class FlavorIndexes
    {
        #region Constructors
        public FlavorIndexes(string flavor, int[] indexes)
        {
            _flavorCode = flavor;
            _indexes = indexes;
        }
        #endregion

        #region Public Properties
        public string FlavorCode
        {
            get { return (_flavorCode); }
            set { _flavorCode = value; }
        }

        public int[] Indexes
        {
            get { return (_indexes); }
            set { _indexes = value; }
        }
        #endregion

        #region Private Properties
        private int[] _indexes;
        private string _flavorCode = string.Empty;
        #endregion
    }
}
