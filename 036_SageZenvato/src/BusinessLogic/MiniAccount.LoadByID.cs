using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class MiniAccount
    {
        /// <summary>Loads the account with the ID (RecordNotFoundException when there is none).</summary>
        public void Load(string id)
        {
            base.Load(new KeyInfo<string>(id));
            PostPropertySet(string.Empty, null);
        }
    }
}
