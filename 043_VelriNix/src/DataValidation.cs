/*
 * Loads validation messages from a tab-separated resource into one shared static list, then looks
 * entries up by number. A coded error can become its short text, hover text and step index, or a
 * number can map straight to its short text. LoadValidations must run before any lookup. Until
 * then ExtractValues leaves its arguments unchanged and GetValidationText returns "".
 * FormSeriesLetter chooses between the B and C step numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix {
    public class DataValidation {
        public static List<DataValidation> Validations;

        public static string FormSeriesLetter { get; set; }

        public int ValidationNumber { get; set; }
        public int CStepNumber { get; set; }
        public int BStepNumber { get; set; }
        public LevelEnum Level { get; set; }
        public string Meta { get; set; }
        public string ShortError { get; set; }
        public string HoverText { get; set; }

        public enum LevelEnum { Warning, Fatal }

        public static void LoadValidations(ResourceOrigin resourceOrigin) {
            var lines = ResourceLoader.ReadToStringArray(resourceOrigin);

            Validations = new List<DataValidation>();
            foreach (var line in lines) {
                if (line.StartsWith("//"))
                    continue;
                // Columns read: 0 number, 1 C step, 3 B step, 4 meta, 5 short error, 7 hover text.
                // A line with fewer than eight columns throws. Every entry is Fatal. A step that
                // isn't numeric stays 0.
                var parts = line.Split("\t".ToCharArray());
                var v = new DataValidation {
                    ValidationNumber = Convert.ToInt32(parts[0]),
                    Level = LevelEnum.Fatal,
                    Meta = parts[4],
                    ShortError = parts[5],
                    HoverText = parts[7]
                };
                Validations.Add(v);
                var n = 0;
                if (int.TryParse(parts[1], out n))
                    v.CStepNumber = n;
                if (int.TryParse(parts[3], out n))
                    v.BStepNumber = n;

            }
        }

        public static void ExtractValues(ref string error, ref int stepIndex, ref string hoverText) {
            try {
                // The first character is dropped and the rest parsed, so "V12" looks up 12. A
                // parse failure, a null error or a duplicate number (SingleOrDefault throws) lands
                // in the empty catch and leaves all three refs unchanged.
                var vNumber = Convert.ToInt32(error.Substring(1));
                if (Validations != null) {
                    var validation = Validations.Where(v => v.ValidationNumber == vNumber)
                      .SingleOrDefault();
                    if (validation != null) {
                        error = validation.ShortError;
                        hoverText = validation.HoverText;
                        // Any letter other than "B", including null, takes the C step.
                        if (FormSeriesLetter == "B")
                            stepIndex = validation.BStepNumber;
                        else
                            stepIndex = validation.CStepNumber;
                    }
                }
            }
            catch { } // Ignore
        }

        public static string GetValidationText(int validationNumber) {
            try {
                // A null list, no match or several matches all throw, and the catch turns each
                // into "".
                return Validations.Where(v => v.ValidationNumber == validationNumber).Single().ShortError;
            }
            catch {
                return "";
            }

        }
    }
}
