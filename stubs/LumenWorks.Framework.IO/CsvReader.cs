// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (the LumenWorksCsvReader package, not served
// here): only the members that 105_BratalinNuFormsDelimitedImporter calls. It reads RFC 4180 style
// records: fields split on the delimiter, double-quoted fields may hold the delimiter, line breaks
// and doubled quotes, unquoted fields are trimmed, empty lines are skipped. The field count is fixed
// by the first record; a shorter record is handled by MissingFieldAction, a longer one throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull
    }

    public class MalformedCsvException : Exception
    {
        public MalformedCsvException(string message) : base(message) { }
    }

    public class MissingFieldCsvException : MalformedCsvException
    {
        public MissingFieldCsvException(string message) : base(message) { }
    }

    public class CsvReader : IDisposable
    {
        private TextReader m_reader;
        private readonly char m_delimiter;
        private bool m_hasHeaders;
        private List<string> m_current;
        private List<string> m_next;
        private int m_fieldCount = -1;
        private long m_recordIndex = -1;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            m_reader = reader;
            m_hasHeaders = hasHeaders;
            m_delimiter = delimiter;
            MissingFieldAction = MissingFieldAction.ParseError;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        /// <summary>Fields per record, fixed by the first record read (0 before any).</summary>
        public int FieldCount
        {
            get
            {
                if (m_fieldCount < 0)
                    _peek();
                return m_fieldCount < 0 ? 0 : m_fieldCount;
            }
        }

        /// <summary>True when no record is left to read.</summary>
        public bool EndOfStream
        {
            get { return _peek() == null; }
        }

        public bool ReadNextRecord()
        {
            List<string> record = _peek();
            m_next = null;
            if (record == null)
            {
                m_current = null;
                return false;
            }
            if (m_hasHeaders)
            {
                // The first record holds the headers, not data.
                m_hasHeaders = false;
                return ReadNextRecord();
            }
            m_current = record;
            m_recordIndex++;
            return true;
        }

        public string this[int field]
        {
            get
            {
                if (m_current == null)
                    throw new InvalidOperationException("No current record.");
                if (field < 0 || field >= m_fieldCount)
                    throw new ArgumentOutOfRangeException("field", field, "Field index is out of range.");
                if (field < m_current.Count)
                    return m_current[field];
                switch (MissingFieldAction)
                {
                    case MissingFieldAction.ReplaceByEmpty:
                        return "";
                    case MissingFieldAction.ReplaceByNull:
                        return null;
                    default:
                        throw new MissingFieldCsvException(string.Format("Record {0} has no field {1}.", m_recordIndex, field));
                }
            }
        }

        public void Dispose()
        {
            if (m_reader != null)
            {
                m_reader.Dispose();
                m_reader = null;
            }
        }

        private List<string> _peek()
        {
            if (m_next == null && m_reader != null)
            {
                m_next = _parseRecord();
                if (m_next != null)
                {
                    if (m_fieldCount < 0)
                        m_fieldCount = m_next.Count;
                    else if (m_next.Count > m_fieldCount)
                        throw new MalformedCsvException(string.Format("Record {0} has {1} fields; {2} expected.", m_recordIndex + 2, m_next.Count, m_fieldCount));
                }
            }
            return m_next;
        }

        /// <summary>Reads one record, skipping empty lines; null at the end of the text.</summary>
        private List<string> _parseRecord()
        {
            int c = m_reader.Peek();
            while (c == '\r' || c == '\n')
            {
                m_reader.Read();
                c = m_reader.Peek();
            }
            if (c == -1)
                return null;

            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false, wasQuoted = false;

            while (true)
            {
                c = m_reader.Read();
                if (quoted)
                {
                    if (c == -1)
                        throw new MalformedCsvException("Unterminated quoted field.");
                    if (c == '"')
                    {
                        if (m_reader.Peek() == '"')
                        {
                            m_reader.Read();
                            field.Append('"');
                        }
                        else
                            quoted = false;
                    }
                    else
                        field.Append((char)c);
                    continue;
                }

                if (c == m_delimiter || c == '\r' || c == '\n' || c == -1)
                {
                    fields.Add(wasQuoted ? field.ToString() : field.ToString().Trim());
                    field.Clear();
                    wasQuoted = false;
                    if (c == m_delimiter)
                        continue;
                    if (c == '\r' && m_reader.Peek() == '\n')
                        m_reader.Read();
                    return fields;
                }

                if (c == '"' && field.ToString().Trim().Length == 0 && !wasQuoted)
                {
                    field.Clear();
                    quoted = true;
                    wasQuoted = true;
                }
                else
                    field.Append((char)c);
            }
        }
    }
}
