// RecordNumberIDConverter.RecordNumberToID / IDToRecordNumber: between the record number a record keeps of another
// (077's fee account) and the ID the user sees and types, for a record class T whose constructor takes its key
// (record number or ID) and that exposes ID and RecordNumber (MiniAccount and its kind).
using System;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public static partial class RecordNumberIDConverter
    {
        private static T LoadByKey<T>(KeyInfoBase key)
        {
            try
            {
                return (T)Activator.CreateInstance(typeof(T), new object[] { key });
            }
            catch (TargetInvocationException)
            {
                return default(T); // no such record
            }
        }

        /// <summary>The ID of the record with this record number; defaultID when there is none.</summary>
        public static string RecordNumberToID<T>(int recordNumber, string defaultID = "")
        {
            if (recordNumber.GetIDStatus() != IDStatus.Valid)
            {
                return defaultID;
            }

            T record = LoadByKey<T>(new KeyInfo<int>(recordNumber));
            object number = record == null ? null : typeof(T).GetProperty("RecordNumber").GetValue(record, null);
            return number is int n && n == recordNumber ? (string)typeof(T).GetProperty("ID").GetValue(record, null) : defaultID;
        }

        /// <summary>The record number of the record with this ID: 0 for no ID, -1 when the ID names no record.</summary>
        public static int IDToRecordNumber<T>(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return 0;
            }

            T record = LoadByKey<T>(new KeyInfo<string>(id.Trim()));
            object number = record == null ? null : typeof(T).GetProperty("RecordNumber").GetValue(record, null);
            return number is int n && n > 0 ? n : -1;
        }
    }
}
