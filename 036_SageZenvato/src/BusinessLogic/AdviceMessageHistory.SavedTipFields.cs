using System;

namespace Sage.Zenvato.BusinessLogic
{
    // The saved advisor message's fields the saved-tips icon (018) shows.
    public partial class AdviceMessageHistory
    {
        public string Title => MyDHO.Title;
        public Guid MessageGuid => MyDHO.MessageGuid;
        public bool IsBookmarked => MyDHO.IsBookmarked;
        public string WindowTitleHash => MyDHO.WindowTitleHash;
    }
}
