/*
 * Reads a delimited text file one row at a time into DelimitedLine dictionaries keyed by the
 * column names of a TdxFile. The constructor fixes the mode: a comma delimiter uses a LumenWorks
 * CsvReader, and any other delimiter uses a StreamReader with a plain Split. Callers create the
 * reader, call GetNextItem until it returns null, then Dispose it. The first data call skips one
 * record as the header; with headerLineOnly set, GetNextItem instead returns that header row's own
 * names. Vendor PTW008 gets extra handling that splits one combined city, state and zip field into
 * three TDX columns.
 */
using System;
using System.IO;

using Bratalin.NuForms.Interfaces.Payees;
using LumenWorks.Framework.IO.Csv;


namespace Bratalin.NuForms.DelimitedImporter
{
    /// <summary>
    /// Pairs a header name with the index read from a TDX header element; the reader below maps
    /// fields by list position, not by ColumnIndex.
    /// </summary>
    public class DelimitedColumn
    {
		public string ColumnName { get; set; }
		public int ColumnIndex { get; set; }

        public override string ToString()
        {            
            return String.Format("ColumnName={0}, ColumnIndex={1}", ColumnName, ColumnIndex);
        }        
    }

    /// <summary>
    /// Exactly one of csvReader and StreamReader is created, and GetNextItem, IsAtEof and Dispose
    /// all branch on the same comma test to pick it.
    /// </summary>
    public class DelimitedDataReader : IDataReader<DelimitedLine>, IDisposable
    {
		/// <summary>
		/// Gets or Sets whether to Ignore First Line - used when TDX file is technically configured to leverage first line - but file first line does not contain data</summary>
		public bool IgnoreFirstLine { get; set; }

		/// <summary>Holds the stream reader</summary>
		protected StreamReader StreamReader { get; set; }
        protected LumenWorks.Framework.IO.Csv.CsvReader csvReader { get; set; }

        /// <summary>
        /// Holds whether we are at first line of file</summary>
        private bool m_isFirstLinePassed = false;
		private TdxFile m_tdxFile;
		private char m_delimiter;
        /// <summary>
        /// When true, each comma-path GetNextItem call reads one record and returns its names; the
        /// non-comma path ignores it.
        /// </summary>
        private bool m_headerLineOnly = false;
        private string m_vendor = "";
        /// <summary>
        /// TDX list position of the City_ column, -1 until a PTW008 data row reaches it; it then
        /// stays set and shifts field lookups by two for later columns of this and every later row.
        /// </summary>
        private int m_PTW008_City = -1;

        public DelimitedDataReader(TdxFile tdxFile, string sourcePath, char delimiter, bool headerLineOnly = false, string vendor = "")
		{
			m_tdxFile = tdxFile;
			m_delimiter = delimiter;
            m_headerLineOnly = headerLineOnly;
            m_vendor = vendor;
            if (m_delimiter == ',')
            {
                // The false argument makes the CsvReader treat no record as headers, since the
                // header is skipped by hand in GetNextItem; ReplaceByEmpty makes short records
                // return empty strings for missing fields.
                csvReader = new CsvReader(new StreamReader(sourcePath), false, delimiter);
                csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
            }
            else
            {
                StreamReader = new StreamReader(sourcePath);
            }
        }

        public DelimitedLine GetNextItem()
        {
            // Null tells the caller the input is finished; the read calls below can still return
            // null when no record remains.
            if (IsAtEof)
                return null;

			DelimitedLine delimitedLine = new DelimitedLine();

            if (m_delimiter == ',')
            {
                // Header-only mode reads one record and returns it as both keys and values, with
                // no TDX mapping and without setting the first-line flag.
                if (m_headerLineOnly)
                {
                    if (m_vendor == "PTW008")
                    {
                        csvReader.ReadNextRecord();
                        int fieldCount = csvReader.FieldCount;
                        for (int i = 0; i < fieldCount; i++)
                        {
                            string value = csvReader[i];
                            // The match is case-insensitive through ToUpper; the combined header
                            // becomes three keys, so the returned header row has two more entries
                            // than the file has fields.
                            if (value.ToUpper() == "CITY ST ZIP")
                            {
                                delimitedLine.Add("City_", "City_");
                                delimitedLine.Add("ST_", "ST_");
                                delimitedLine.Add("ZIP_", "ZIP_");
                            }
                            else if (delimitedLine.ContainsKey(value))
                            {
                                // Repeated names get the lowest free suffix starting at 2, e.g.
                                // headers Amount, Amount, Amount become Amount, Amount (2), Amount
                                // (3), keeping dictionary keys unique.
                                int count = 2;
                                string valueAdjusted = value + " (" + count.ToString() + ")";
                                while (delimitedLine.ContainsKey(valueAdjusted))
                                {
                                    count++;
                                    valueAdjusted = value + " (" + count.ToString() + ")";
                                }
                                delimitedLine.Add(valueAdjusted, valueAdjusted);
                            }
                            else
                            {
                                delimitedLine.Add(value, value);
                            }
                        }

                        return delimitedLine;
                    }
                    csvReader.ReadNextRecord();
                    int fieldCount_default = csvReader.FieldCount;
                    for (int i = 0; i < fieldCount_default; i++)
                    {
                        if (delimitedLine.ContainsKey(csvReader[i]))
                        {
                            // Same duplicate-suffix rule as the PTW008 branch above.
                            int count = 2;
                            string valueAdjusted = csvReader[i] + " (" + count.ToString() + ")";
                            while (delimitedLine.ContainsKey(valueAdjusted))
                            {
                                count++;
                                valueAdjusted = csvReader[i] + " (" + count.ToString() + ")";
                            }
                            delimitedLine.Add(valueAdjusted, valueAdjusted);
                        }
                        else
                        {
                            delimitedLine.Add(csvReader[i], csvReader[i]);
                        }
                    }

                    return delimitedLine;
                }

                // Skips one record, taken as the header, on the first data call only.
                if (!m_isFirstLinePassed)
                {
                    csvReader.ReadNextRecord();
                    m_isFirstLinePassed = true;
                }

                // False means nothing follows the skipped header or the previous row, so the
                // caller gets null.
                if (!csvReader.ReadNextRecord())
                    return null;

                if (m_vendor == "PTW008")
                {
                    // Sums the lengths of the leading fields, all TDX columns but the last two, or
                    // the last four once City_ is known; rows totalling 50 characters or fewer
                    // come back as an empty DelimitedLine. E.g. with 12 TDX columns and City_
                    // known, fields 0 to 7 are measured.
                    int lastColumns = m_tdxFile.Columns.Count - 2;
                    if (m_PTW008_City != -1)
                    {
                        lastColumns = lastColumns - 2;
                    }
                    int lastColumnsCharCount = 0;
                    for (int iCols = 0; iCols < lastColumns; iCols++)
                    {
                        lastColumnsCharCount = lastColumnsCharCount + csvReader[iCols].Length;
                    }
                    if (lastColumnsCharCount > 50)
                    {
                        // Walks TDX columns by list position; once City_ is known, positions after
                        // it read CSV field i-2, because City_, ST_ and ZIP_ all come from one CSV
                        // field.
                        for (int i = 0; i < m_tdxFile.Columns.Count; i++)
                        {
                            if (m_PTW008_City != -1)
                            {
                                if (i > m_PTW008_City)
                                {
                                    string value = csvReader[i - 2];
                                }
                                else
                                {
                                    string value = csvReader[i];
                                }
                            }
                            else
                            {
                                string value = csvReader[i];
                            }
                            // The bound grows by two once City_ is known, matching the two extra
                            // TDX columns; positions beyond it get empty strings.
                            if (i >= csvReader.FieldCount + (m_PTW008_City != -1 ? 2 : 0))
                            {
                                delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, "");
                            }
                            else
                            {
                                string cleanedValue = "";
                                if (m_tdxFile.Columns[i].ColumnName == "City_")
                                {
                                    // Recorded on the first row that reaches City_, and used for
                                    // the remaining columns of this row as well as every later
                                    // row.
                                    m_PTW008_City = i;
                                    cleanedValue = GetCityStZipPart(csvReader[i], 1);
                                    delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, cleanedValue);
                                }
                                else if (m_tdxFile.Columns[i].ColumnName == "ST_")
                                {
                                    // These offsets land on the combined field only when ST_ and
                                    // ZIP_ directly follow City_ in the TDX column list.
                                    cleanedValue = GetCityStZipPart(csvReader[i - 1], 2);
                                    delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, cleanedValue);
                                }
                                else if (m_tdxFile.Columns[i].ColumnName == "ZIP_")
                                {
                                    cleanedValue = GetCityStZipPart(csvReader[i - 2], 3);
                                    delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, cleanedValue);
                                }
                                else
                                {
                                    if (m_PTW008_City != -1)
                                    {
                                        if (i > m_PTW008_City)
                                        {
                                            delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, csvReader[i - 2]);
                                        }
                                        else
                                        {
                                            delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, csvReader[i]);
                                        }
                                    }
                                    else
                                    {
                                        delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, csvReader[i]);

                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // TDX column at list position i takes CSV field i; columns beyond the record's
                    // fields get empty strings and surplus fields are ignored.
                    for (int i = 0; i < m_tdxFile.Columns.Count; i++)
                    {
                        if (i >= csvReader.FieldCount)
                        {
                            delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, "");
                        }
                        else
                        {
                            delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, csvReader[i]);
                        }
                    }
                }
            }
            else
            {
                // Same one-time header skip as the comma path, sharing the same flag.
                if (!m_isFirstLinePassed)
                {
                    StreamReader.ReadLine();
                    m_isFirstLinePassed = true;
                }

                string line = StreamReader.ReadLine();
                if (line == null)
                    return null;
                // Splits on the raw character with no quote handling, then maps fields by position
                // as on the comma path.
                var splitRequest = line.Split(m_delimiter);

                for (int i = 0; i < m_tdxFile.Columns.Count; i++)
                {
                    if (i >= splitRequest.Length)
                    {
                        delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, "");
                    }
                    else
                    {
                        delimitedLine.Add(m_tdxFile.Columns[i].ColumnName, splitRequest[i]);
                    }
                }
            }           

			return delimitedLine;			
        }

        /// <summary>
        /// Splits text such as Springfield, IL 62704: part 1 is everything before the first comma,
        /// part 2 lies between that comma and the next space after it, part 3 is the rest. Traced:
        /// comma at 11, space searched from 13 and found at 15, giving Springfield, IL and 62704
        /// after trimming. Input without a comma or without that later space, such as Springfield,
        /// IL, gives empty strings for every part, as does a whichPart outside 1 to 3.
        /// </summary>
        private string GetCityStZipPart (string cityStateZip, int whichPart)
        {
            string value = cityStateZip;
            value = value.Trim();
            value = value.Trim('"');
            int firstComma = value.IndexOf(',');
            // Requires a character after the comma, because the space search starts at
            // firstComma+2 and IndexOf throws when its start index exceeds the length.
            if (firstComma == -1 || firstComma + 2 > value.Length)
            {
                return "";
            }
            int nextSpaceAfterComma = value.IndexOf(' ',firstComma+2);
            if (nextSpaceAfterComma == -1)
            {
                return "";
            }
            string retVal = "";
            switch (whichPart)
            {
                case 1:
                    retVal = value.Substring(0, firstComma);
                    break;
                case 2:
                    // The slice runs from just after the comma through the space, so Trim removes
                    // the spaces around the state.
                    retVal = value.Substring(firstComma + 1, nextSpaceAfterComma-firstComma);
                    retVal = retVal.Trim();
                    break;
                case 3:
                    retVal = value.Substring(nextSpaceAfterComma);
                    retVal = retVal.Trim();
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Gets whether is end of file</summary>
        public bool IsAtEof
        {
            get
            {
                if (m_delimiter == ',')
                {
                    // Asks whichever reader the constructor created, so it matches the reader
                    // GetNextItem uses.
                    return csvReader.EndOfStream;
                }
                else
                {
                    return StreamReader.EndOfStream;
                }
            }
        }

        public void Dispose()
        {
            // Releases whichever reader was created; any exception during disposal is swallowed,
            // so Dispose never throws.
            try
            {
                if (m_delimiter == ',')
                {
                    csvReader.Dispose();
                }
                else
                {
                    StreamReader.Close();
                }
            }
            catch
            {
            }
        }
    }


}
