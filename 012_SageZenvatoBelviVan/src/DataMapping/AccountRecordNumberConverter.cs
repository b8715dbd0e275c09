namespace Sage.Zenvato.BelviVan.DataMapping
{
    using System;
    using Newtonsoft.Json;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.BelviVan.DataTypes;
    using Sage.Zenvato.BelviVan.BusinessLogic;

    /// <summary>
    /// Write-only converter that turns a local account's record number into the id of the
    /// service ledger account it is mapped to (BelviVanAcntIDMap); record number 0 writes null.
    /// </summary>
    public class AccountRecordNumberConverter : JsonConverter
    {
        public static readonly AccountRecordNumberConverter Instance = new AccountRecordNumberConverter();

        public override bool CanRead
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int) || objectType == typeof(uint);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            int recordNumber = Convert.ToInt32(value);
            if (recordNumber == 0)
            {
                writer.WriteNull();
                return;
            }

            MiniAccount account = new MiniAccount();
            try
            {
                account.Load(recordNumber);
                BelviVanAcntIDMap map = BelviVanAcntIDMap.LoadByAccountID(account.Guid);
                writer.WriteValue(map.BelviVanAcntID.ToString("N"));
            }
            catch (RecordNotFoundException)
            {
                // The local account has no service account: the upload stops on it, naming it.
                throw new BelviVanAccountException(new BelviVanAccount { AccountNumber = recordNumber, DisplayName = account.ID });
            }
        }
    }
}
