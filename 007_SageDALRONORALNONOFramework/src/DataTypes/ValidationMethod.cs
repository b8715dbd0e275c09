/*
 * Delegate that validates a component's property value, given a ValidationMethodAttribute, and
 * returns a ValidationProblem describing the outcome.
 */
#pragma    warning disable 1591


namespace  Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public  delegate    ValidationProblem   ValidationMethod           (Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent target, string propertyName, object value, ValidationMethodAttribute attribute);
}
