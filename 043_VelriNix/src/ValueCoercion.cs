/*
 * Converts a raw value to a target property type. Null passes through, values that are already
 * compatible return unchanged, and blank text yields the type's default. Otherwise the trimmed
 * text is parsed as Boolean, Decimal, Int32 or AcdStatus, and any other target type receives the
 * text itself.
 */
using System;

namespace VelriNix {
	public static class ValueCoercion {
		public static object Coerce(object value, Type dataType) {
			if (value == null) {
				return null;
			}

			// A boxed Int32? reports Int32 from GetType, so a plain value is accepted as-is for a
			// nullable target and the reverse.
			if (areDataTypesCompatible(value.GetType(), dataType)) {
				return value; // value is the right type, do not coerce
			}

			string valueAsText = value.ToString().Trim();
			if (String.IsNullOrEmpty(valueAsText)) {
				return GetDefaultValue(dataType);
			}

			if (dataType == typeof(Boolean) || dataType == typeof(Boolean?)) {
				return parseBoolean(valueAsText);
			} else if (dataType == typeof(Decimal) || dataType == typeof(Decimal?)) {
				// These Parse calls throw FormatException on text such as "abc".
				return Decimal.Parse(valueAsText);
			} else if (dataType == typeof(Int32) || dataType == typeof(Int32?)) {
				return Int32.Parse(valueAsText);
			} else if (dataType == typeof(AcdStatus)) {
				return (AcdStatus)Enum.Parse(typeof(AcdStatus), valueAsText);
			}
			return valueAsText;
		}

		public static object GetDefaultValue(Type dataType) {
			// Non-nullable targets get false or zero, nullable targets get null, and unlisted
			// types get an empty string.
			if (dataType == typeof(Boolean)) {
				return false;
			} else if (dataType == typeof(Boolean?)) {
				return null;
			} else if (dataType == typeof(Decimal)) {
				return Decimal.Zero;
			} else if (dataType == typeof(Decimal?)) {
				return null;
			} else if (dataType == typeof(Int32?)) {
				return null;
			} else if (dataType == typeof(Int32)) {
				return 0;
			} else if (dataType == typeof(AcdStatus)) {
				return AcdStatus.None;
			}
			return "";
		}

		private static Boolean parseBoolean(String valueAsText) {
			Boolean flag;
			if (Boolean.TryParse(valueAsText, out flag)) {
				return flag;
			}
			if (valueAsText == null) {
				return false;
			}
			valueAsText = valueAsText.ToUpper();
			// The text was already trimmed in Coerce, so " y " arrives as "y", uppercases to Y and
			// is true; "no" or "0" fall through to false.
			if (valueAsText == "X" || valueAsText == "Y" || valueAsText == "1" || valueAsText == "YES") {
				return true;
			}
			return false;
		}

		private static Boolean areDataTypesCompatible(Type type1, Type type2) {
			if (type1 == type2) {
				return true;
			}
			if ((type1 == typeof(Decimal) && type2 == typeof(Decimal?)) || (type1 == typeof(Decimal?) && type2 == typeof(Decimal))) {
				return true;
			}
			if ((type1 == typeof(Int32) && type2 == typeof(Int32?)) || (type1 == typeof(Int32?) && type2 == typeof(Int32))) {
				return true;
			}
			return false;
		}
	}
}
