/*
 * Defines an error record that carries a log time, a numeric code and a message on top of the
 * shared account fields, plus ErrorDataList as its batch container. Equality defers to
 * CollectDataBase first, so two errors match only when the shared fields and all three error
 * fields agree.
 */
using System;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    [Serializable]
    public class ErrorDataList : CollectDataList<ErrorData>
    {
        /// <summary>
        /// CollectDataList.GetRange builds each sub-range by invoking the public parameterless
        /// constructor found through GetType(), so this constructor lets ranges come back as
        /// ErrorDataList. Any constructor added later must not replace it.
        /// </summary>
        public ErrorDataList()
        {
        }
    }

    [Serializable]
    public class ErrorData : CollectDataBase
    {
        private DateTime m_errLogDate;
        private int m_errCode;
        private string m_errMsg;


        public ErrorData()
        {
        }

        /// <summary>
        /// Date and time of the error logging
        /// </summary>
        public DateTime LogDate
        {
            get { return m_errLogDate; }
            set { m_errLogDate = value; }
        }

        /// <summary>
        /// Error code. This may be a webservice error not
        /// a CSP error.
        /// </summary>
        public int Code
        {
            get { return m_errCode; }
            set { m_errCode = value; }
        }

        /// <summary>
        /// Description of error
        /// </summary>
        public string Message
        {
            get { return m_errMsg; }
            set { m_errMsg = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // base.Equals already rejects null, other runtime types and differing shared fields.
            // Once it returns true, the checks below all pass and the cast cannot yield null.
            if (base.Equals(obj) == false)
                return false;

            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            ErrorData error_obj = obj as ErrorData;
            // LogDate compares by Ticks only, so two times with the same clock value but a
            // different DateTimeKind count as equal.
            return (
                 LogDate == error_obj.LogDate &&
                 Code == error_obj.Code &&
                 Message == error_obj.Message);
        }
    }
}
