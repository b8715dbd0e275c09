/*
 * Delegate that validates a component's property value with help from a ValidationMethodAttribute,
 * returning a ValidationProblem; it has the same signature as ValidationMethod.
 */
#pragma    warning disable 1591

namespace  Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public  delegate    ValidationProblem   ValidationHandler          (Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent target, string propertyName, object value, ValidationMethodAttribute attribute);
}
