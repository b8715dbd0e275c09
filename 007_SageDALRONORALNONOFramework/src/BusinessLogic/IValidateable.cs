/*
 * Contract for property validation. ValidateProperty checks a value for a named property, adds any
 * problems to the given list and returns a bool. PropertyBindingInfoFor returns the binding info
 * of a named property.
 */
using BLFramework    = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using ACSFrameworkDT = Sage.DALRONO.RALNONO.Framework.DataTypes;

#pragma   warning    disable 1591

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  interface   IValidateable
    {
        ACSFrameworkDT.PropertyBindingInfo  PropertyBindingInfoFor      (string propertyName);
        bool                                ValidateProperty            (string propertyName, object value, ACSFrameworkDT.ValidationProblemList problemList);
    }
}
