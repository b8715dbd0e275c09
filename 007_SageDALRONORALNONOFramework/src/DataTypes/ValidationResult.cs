/*
 * Enumerates the kinds of outcome a validation can report, from warnings to errors.
 */
#pragma warning disable 1591

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public  enum    ValidationResult        { Warning, Error, ValidatedAlready, InvalidFormat, MaxMinViolation, Failed, IllegalValue, Strange, Caution }
}
