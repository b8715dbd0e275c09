using VelriNix.Prototypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VelriNix {

    /// <summary>
    /// <para> This class is responsible for parsing AUF and ECF data strings or files. </para>
    /// </summary>
    public static class AcaParser {

        public enum FilingYear {
            Y2015 = 2015 ///< 2015 filing year
            , Y2016 = 2016 ///< 2016 filing year
            , Y2017 = 2017 ///< 2017 filing year
            , Y2018 = 2018 ///< 2018 filing year
            , Y2019 = 2019 ///< 2019 filing year
            , Y2020 = 2020 ///< 2020 filing year
            , Y2021 = 2021 ///< 2021 filing year
            , Y2022 = 2022 ///< 2022 filing year
        };

        public enum FilingVersion {
            F1094B ///< 1094-B Form
            , F1094C ///< 1094-C Form
            , F1095B ///< 1095-B Form
            , F1095C ///< 1095-C Form
        };

        private enum LineTypes {
            Unknown ///< Indicates that the parsed line cannot be understood by the parser.
            , CoveredIndividual ///< Indicates the parser is parsing a "C" (covered individual) line.
            , Date ///< Indicates the parser is parsing a "D" (date) line.
            , Employee ///< Indicates the parser is parsing am "E" (employee) line.
        };

        /// <summary> Stop subscriptions from automatically updating the view.  Useful when mass-modifying employees. </summary>
        public static bool BlockUiSubscriptions { get; set; } = false;

        /// <summary> Parse this type to generate forms for groups (A Series), individuals (B Series), or a combination of the two (C Series). </summary>
        public static FormSeries FormSeries { get; set; }

        #region Static Methods

        /// <summary> Parse an AUF file for a specific form year and form version. </summary>
        /// <param name="path"> The full path to the file. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <returns> A list of the employees that are parsed from the file. </returns>
        public static List<Employee> ParseFile(string path, FilingYear year, FilingVersion version) {
            // The spreadsheet version year from the date line is discarded here.
            return ParseFile(path, year, version, out int spreadsheetVersionYear);
        }

        /// <summary> Parse an AUF file for a specific form year and form version. </summary>
        /// <param name="path"> The full path to the file. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <param name="spreadsheetVersionYear"> The version year of the spreadsheet date line. </param>
        /// <returns> A list of the employees that are parsed from the file. </returns>
        public static List<Employee> ParseFile(string path, FilingYear year, FilingVersion version, out int spreadsheetVersionYear) {
            return Parse(File.ReadAllLines(path), year, version, out spreadsheetVersionYear);
        }

        /// <summary> Parse an AUF data string a specific form year and form version. </summary>
        /// <param name="content"> The AUF data string. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <returns> A list of the employees that are parsed from the data string. </returns>
        public static List<Employee> Parse(string content, FilingYear year, FilingVersion version) {
            return Parse(content, year, version, out int spreadsheetVersionYear);
        }

        /// <summary> Parse an AUF data string a specific form year and form version. </summary>
        /// <param name="content"> The AUF data string. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <param name="spreadsheetVersionYear"> The version year of the spreadsheet date line. </param>
        /// <returns> A list of the employees that are parsed from the data string. </returns>
        public static List<Employee> Parse(string content, FilingYear year, FilingVersion version, out int spreadsheetVersionYear) {
            // Splits on both CRLF and LF so files from either line-ending style parse the same
            // way; a trailing newline gives an empty last line, which is skipped later.
            return Parse(content.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None), year, version, out spreadsheetVersionYear);
        }

        /// <summary> Parse an AUF data string's lines for a specific form year and form version. </summary>
        /// <param name="lines"> The AUF data string, parsed into lines. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <returns> A list of the employees that are parsed from the data string's lines. </returns>
        public static List<Employee> Parse(string[] lines, FilingYear year, FilingVersion version) {
            return Parse(lines, year, version, out int spreadsheetVersionYear);
        }

        /// <summary> Parse an AUF data string's lines for a specific form year and form version. </summary>
        /// <param name="lines"> The AUF data string, parsed into lines. </param>
        /// <param name="year"> The form year. </param>
        /// <param name="version"> The form version. </param>
        /// <param name="spreadsheetVersionYear"> The version year of the spreadsheet date line. </param>
        /// <returns> A list of the employees that are parsed from the data string's lines. </returns>
        public static List<Employee> Parse(string[] lines, FilingYear year, FilingVersion version, out int spreadsheetVersionYear) {
            // Stays 0 when no "D" line is present, and that 0 also serves as the "not seen yet"
            // marker below.
            spreadsheetVersionYear = 0;
            // Sets FormSeries only on the first call; later calls with another version keep the
            // earlier series.
            _initializeRequireds(version);
            // Validates year and version before any line is read, so a bad pair fails with no
            // partial work done.
            _checkForUnsupportedParams(year, version);

            // Pairs each line with its 1-based number for error messages, then sorts by text
            // descending. Since 'E' > 'D' > 'C' in ordinal terms, employee lines come before date
            // and covered-individual lines, so every employee exists before its covered
            // individuals are attached. Among lines of one type, original file order is not kept.
            var reversedLines = lines
                .Select((s, i) => new KeyValuePair<string, int>(s, i + 1))
                .ToList()
                .OrderByDescending(l => l.Key)
                .ToList();

            // The year-specific importers may rely on this static being set before any line is
            // parsed.
            AufImporterBase.Year = (int)year;
            var employees = new Dictionary<string, Employee>();
            string lastEmployeeKey = "";

            foreach (var line in reversedLines) {
                // Blank lines are skipped and never count as unknown line types.
                if (string.IsNullOrEmpty(line.Key)) continue;

                var type = _getLineType(line.Key);

                switch (type) {
                    case LineTypes.Unknown:
                        // Any line not starting with E, C or D aborts the whole parse.
                        throw new AcaParserUnknownLineTypeException(line.Value);
                    case LineTypes.Date: {
                            // A second "D" line is rejected only when the first gave a non-zero
                            // year; a "D" line whose year parses as 0 lets another pass.
                            if (spreadsheetVersionYear != 0) {
                                throw new AcaParserException("Spreadsheet date line was specified more than once. Please make sure there is only one line starting with \"D\".", line.Value, 1);
                            }
                            // Throws when the line has no tab-separated second field or that field
                            // is not an integer.
                            spreadsheetVersionYear = ParseDateLine(line.Key);
                            break;
                        }
                    case LineTypes.Employee: {
                            Employee currentEmployee = null;
                            // 2022 passes no branch here because the supported-parameter check
                            // rejects it first; Y2015 uses the Form1095C namespace and 2020 B uses
                            // Form1095B.
                            if (year == FilingYear.Y2015) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2015.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = Form1095C.Year2015.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2016) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2016.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2016.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2017) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2017.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2017.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2018) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2018.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2018.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2019) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2019.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2019.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2020) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = Form1095B.Year2020.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2020.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }
                            else if (year == FilingYear.Y2021) {
                                if (version == FilingVersion.F1095B) {
                                    currentEmployee = F1095B.Y2021.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    currentEmployee = F1095C.Y2021.Employee.ParseLine(line.Key, line.Value, out lastEmployeeKey);
                                }
                            }

                            // The employee key must be unique; a repeat key surfaces as a
                            // duplicate-employee error naming the person.
                            try {
                                employees.Add(lastEmployeeKey, currentEmployee);
                            }
                            catch (ArgumentException aex) {
                                throw new Exception($"Possible duplicate employee: {currentEmployee.Get("FirstName")} {currentEmployee.Get("LastName")}", aex);
                            }
                            break;
                        }
                    case LineTypes.CoveredIndividual: {
                            var isSelf = false;
                            CoveredIndividual ci = null;

                            if (year == FilingYear.Y2015) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2015.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = Form1095C.Year2015.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2016) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2016.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2016.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2017) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2017.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2017.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2018) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2018.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2018.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2019) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2019.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2019.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2020) {
                                if (version == FilingVersion.F1095B) {
                                    ci = Form1095B.Year2020.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2020.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }
                            else if (year == FilingYear.Y2021) {
                                if (version == FilingVersion.F1095B) {
                                    ci = F1095B.Y2021.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                                else if (version == FilingVersion.F1095C) {
                                    ci = F1095C.Y2021.CoveredIndividual.ParseLine(line.Key, line.Value, out lastEmployeeKey, out isSelf);
                                }
                            }

                            // A covered individual whose key matches no employee stops the parse,
                            // reporting column 3.
                            if (!employees.ContainsKey(lastEmployeeKey)) {
                                throw new AcaParserKeyNotFoundException(line.Value, 3, lastEmployeeKey);
                            }

                            var employee = employees[lastEmployeeKey];
                            // Only the first self-covered individual is kept, placed at index 0;
                            // later self entries for the same employee are silently dropped.
                            if (isSelf) {
                                if (!employee.GetHasSelfCoveredIndividual()) {
                                    employee.CoveredIndividuals.Insert(0, ci);
                                    employee.SelfCiEntityId = ci.EntityId;
                                }
                            }
                            else {
                                // Dependents are appended in the sorted-line order, not file
                                // order.
                                employee.CoveredIndividuals.Add(ci);
                            }

                            break;
                        }
                }
            }

            // Runs only after all lines are read, so each employee's setup sees its complete
            // covered-individual list.
            foreach (var employee in employees.Values.ToList()) {
                if (SupportedYears.IsSupported(year)) {
                    if (version == FilingVersion.F1095B) {
                        VelriNix.F1095B.AufImporter.SetupEmployee(employee);
                    }
                    else if (version == FilingVersion.F1095C) {
                        VelriNix.F1095C.AufImporter.SetupEmployee(employee);
                    }
                }
            }

            return employees.Values.ToList();
        }

        /// <summary>Parse an AUF date line.</summary>
        /// <param name="line">The line to parse as an AUF date line.</param>
        /// <returns>The spreadsheet version year denoted in the date line.</returns>
        public static int ParseDateLine(string line) {
            // Fields are tab-separated and trimmed; the year is in the second field, for example
            // "D\t2019" gives 2019.
            var parts = line.Split(new string[] { "\t" }, StringSplitOptions.None).Select(s => s.Trim()).ToList();
            return int.Parse(parts[1]);
        }

        #endregion

        #region Static Utilities

        /// <summary>
        /// Y2022 exists in FilingYear but is rejected here, as are both 1094 versions.
        /// </summary>
        private static void _checkForUnsupportedParams(FilingYear year, FilingVersion version) {
            switch (year) {
                case FilingYear.Y2015:
                case FilingYear.Y2016:
                case FilingYear.Y2017:
                case FilingYear.Y2018:
                case FilingYear.Y2019:
                case FilingYear.Y2020:
                case FilingYear.Y2021:
                    break;
                default:
                    throw new AcaParserUnsupportedFormYear(year);
            }
            switch (version) {
                case FilingVersion.F1095B:
                case FilingVersion.F1095C:
                    break;
                default:
                    throw new AcaParserUnsupportedFormVersion(version);
            }
        }

        /// <summary>
        /// Defaults to the B series for 1095-B and to the C series for every other version.
        /// </summary>
        private static void _initializeRequireds(FilingVersion version) {
            if (FormSeries == null) {
                FormSeries = version == FilingVersion.F1095B ? VelriNix.FormSeries.BSeries : VelriNix.FormSeries.CSeries;
            }
        }

        private static LineTypes _getLineType(string line) {
            // Matching is case-sensitive and checks only the first character, so any line
            // beginning with "E" counts as an employee line.
            if (line.StartsWith("E")) return LineTypes.Employee;
            else if (line.StartsWith("C")) return LineTypes.CoveredIndividual;
            else if (line.StartsWith("D")) return LineTypes.Date;
            else return LineTypes.Unknown;
        }

        #endregion

    }

}
