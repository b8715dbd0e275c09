/*
 * Validation routines that check a decimal range, a string length and an e-mail format, each
 * taking the target component, the property name, the proposed value and the attribute that
 * carries the limits. Each returns null when the value passes, or a single ValidationProblem whose
 * message states the broken limit. The range and length checks also attach the limits and the
 * actual value as MinMaxValue data. The e-mail check runs the string length check first and looks
 * at the address only if that check passes.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public class ValidationHelpers
	{
		public const string STRING_ERROR_PREFIX = "The string entered is too";
		public const string EMAIL_FORMAT_ERROR = "EMail must be valid e-mail address format.\nFor example 'someone@example.com'";
		public const string EMAIL_TYPE_ERROR = "Wrong type given for Email Address";

		// Validate Decimal types
		public const string DECIMAL_MINMAX_PREFIX = "The value entered is too";
		/// <summary>
		/// The attribute must be a ValidateDecimalRangeAttribute. For example, with Min 0 and Max
		/// 100, the value 150m gives the "too high" problem and 50m gives null.
		/// </summary>
		public static ValidationProblem ValidateDecimalMinMax(ValidatingComponent target, string propertyName, object value, ValidationMethodAttribute attribute)
		{
			ValidateDecimalRangeAttribute decAttr = attribute as ValidateDecimalRangeAttribute;

			ValidationProblem problem = null;
			// Only a boxed decimal is range-checked. A value of any other type returns null
			// without a problem.
			if (typeof(System.Decimal) == value.GetType())
			{
				MinMaxValueProblemData<decimal> mmpdDecimal = new MinMaxValueProblemData<decimal>(decAttr.Min, decAttr.Max, (decimal)value);

				decimal currentValue = (decimal)value;

				if (currentValue > decAttr.Max)
				{
                    String problemMessage = String.Format("The value entered is too high. It must not be greater than {0}", decAttr.Max);
					problem = new ValidationProblem(ValidationResult.Error, target, propertyName, problemMessage);
					problem.MinMaxValue = mmpdDecimal;
				}
				else if (currentValue < decAttr.Min)
				{
                    String problemMessage = String.Format("The value entered is too low. It must not be less than {0}", decAttr.Min);
					problem = new ValidationProblem(ValidationResult.Error, target, propertyName, problemMessage);
					problem.MinMaxValue = mmpdDecimal;
				}
			}

			return problem;
		}

		// Validate string types
		public static ValidationProblem ValidateEMailFormat(ValidatingComponent target,
															string propertyName,
															object emailAddressObj,
															ValidationMethodAttribute attribute)
		{
			// The length limits come from the same attribute. Any length problem is returned as it
			// stands, and the format is not checked.
			ValidationProblem problem = ValidateStringLength(target, propertyName, emailAddressObj, attribute);
			
			// A null address passes the format check. It can fail only through a MinLength in the
			// length check.
			if (problem == null && emailAddressObj != null)
			{
				ValidateEmailAddressAttribute attr = (ValidateEmailAddressAttribute)attribute;

				bool emailFormatIsValid = false;

				string emailValue = emailAddressObj as String;

				// A non-string value is reported here, and the address checks below are skipped.
				if (emailValue == null)
				{
					problem = new ValidationProblem(ValidationResult.Error,
													target,
													propertyName,
													EMAIL_TYPE_ERROR);
					return problem;
				}

				string[] emailAddresses = null;

				// If more than 1 email address is allowed then get the exact number we have
                if (!attr.AllowMultipleAddresses)
                {
                    emailAddresses = new string[1];
                    emailAddresses[0] = emailValue;
                }
                else
                {
					// Each piece between separators is checked on its own. Empty pieces, such as
					// those from a trailing separator, count as valid.
					emailAddresses = emailValue.Split(attr.Separator);
                }

				// We now have 1 or more e-mail addresses.  Loop through and validate them
                foreach (string address in emailAddresses)
                {
					emailFormatIsValid = false;

					// Empty strings are valid; we just don't process them
					if (address.Length == 0)
					{
						emailFormatIsValid = true;
					}

                    if (address.IndexOf("@") > -1 &&
                        address.IndexOf(".", address.IndexOf("@")) > address.IndexOf("@"))
                    {
                        emailFormatIsValid = true;
                    }

                    // The problem is never reset to null, so one bad address is enough to fail the
                    // whole value.
                    if (!emailFormatIsValid)
                    {
                        problem = new ValidationProblem(
                            ValidationResult.Error,
                            target,
                            propertyName,
                            EMAIL_FORMAT_ERROR);
                    }
                }
			}
			return problem;

		}

		public static ValidationProblem ValidateStringLength(
			ValidatingComponent target, 
			string propertyName, 
			object value, 
			ValidationMethodAttribute attribute)
		{
			ValidateStringLengthAttribute attr = attribute as ValidateStringLengthAttribute;

			string val = value as String;

			ValidationProblem problem = null;

			// The maximum applies only to non-null strings.
			if (val != null && attr.IsMaxLengthSet)
			{
				if (val.Length > attr.MaxLength)
				{
					MinMaxValueProblemData<int> mmpdStringLen = new MinMaxValueProblemData<int>(attr.MinLength, attr.MaxLength, val.Length);
					string problemMessage = String.Format("The string entered is too long. It must not be longer than {0} characters.", attr.MaxLength);
					problem = new ValidationProblem(ValidationResult.Error, target, propertyName, problemMessage);
					problem.MinMaxValue = mmpdStringLen;
				}
			}

			// The minimum check runs second and overwrites any maximum problem. A null value
			// counts as too short.
			if (attr.IsMinLengthSet)
			{
				if (val == null || val.Length < attr.MinLength)
				{
					// For example, with MinLength 3, no MaxLength and the value "ab", the data
					// holds min 3, max -1 and length 2, and the message asks for at least 3
					// characters.
					MinMaxValueProblemData<int> mmpdStringLen = new MinMaxValueProblemData<int>(attr.MinLength, attr.MaxLength, String.IsNullOrEmpty(val) ? 0 : val.Length);

					string problemMessage = String.Format("The string entered is too short. It must be at least {0} characters.", attr.MinLength);
					problem = new ValidationProblem(ValidationResult.Error, target, propertyName, problemMessage);
					problem.MinMaxValue = mmpdStringLen;
				}
			}

			return problem;
		}
	}
}
