using System;

namespace Sage.Zenvato.UI.Advisor
{
    public class AdvisorStoredProcedure
    {
        private string m_compositeName = null;
        public AdvisorStoredProcedure() { }

        public string Name { get; set; }
        /// <summary>
        /// Falls back to Name until PrepareCompositeName has run.
        /// </summary>
        public string CompositeName
        {
            get
            {
                string result = Name;
                if (!string.IsNullOrEmpty(m_compositeName))
                {
                    result = m_compositeName;
                }
                return result;
            }
        }
        public string SignatureParams { get; set; }
        public string ReturnsParams { get; set; }
        public string Body { get; set; }
        public bool IsScalar
        {
			get
			{
				bool result = false;
				// Any non-empty ReturnsParams makes the procedure scalar, which switches execution
				// to ExecuteScalar.
				if (!string.IsNullOrEmpty(ReturnsParams))
				{
					result = true;
				}
				return result;
			}
		}

        public string BuildStoredProc()
        {
			return string.Format("CREATE PROCEDURE {0}({1}) {2} AS BEGIN {3} END",
				CompositeName, SignatureParams, ReturnsStatement(), Body);
        }
        // The name of the procedure must be unique so that it is not having its existence CHECKED and then DELETED
        // By another thread while we are trying to create and use it. 30 length is max allowed.
        public void PrepareCompositeName()
        {
			// Dashes become '0' so the name holds only letters and digits. Example: Name "Calc"
			// plus a 36-character guid gives 40 characters, cut to 30, which keeps 26 guid
			// characters of uniqueness. A Name of 30 characters or more leaves no guid part at
			// all.
			string guid = Guid.NewGuid().ToString();
			m_compositeName = Name + guid.Replace('-', '0');
			if (m_compositeName.Length > StoredProcedureService.MAX_NAME_LENGTH)
			{
				m_compositeName = m_compositeName.Substring(0, StoredProcedureService.MAX_NAME_LENGTH);
			}
		}

        private string ReturnsStatement()
        {
            string result = "";
			if (!string.IsNullOrEmpty(ReturnsParams))
			{
				result += string.Format("RETURNS({0})", ReturnsParams);
			}
			return result;
		}
    }
}
