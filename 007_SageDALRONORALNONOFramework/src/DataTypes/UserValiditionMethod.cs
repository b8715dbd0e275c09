/*
 * Delegate for a user validation routine that takes a component, a property name and a value, and
 * returns a ValidationProblem.
 */
#pragma    warning disable 1591

namespace  Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public  delegate    ValidationProblem   UserValidationMethod    (Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent target, string propertyName, object value);
}
