namespace Privolia.UI.Controls
{
    public interface ISearchListItem
    {
        /// <summary>
        /// NumberString and DescriptionString are both matched by the search box.
        /// </summary>
        string NumberString { get;  }       // typically the account number
        string DescriptionString { get; }   // typically the accountdescription
    }
}
