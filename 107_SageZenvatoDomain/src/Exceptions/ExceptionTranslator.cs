using System;
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Exceptions;

internal class ExceptionTranslator
{
    /// <summary>
    /// This factory method translates wrapped exceptions into unwrapped exceptions.
    /// </summary>
    /// <param name="targetEntity">Entity that raised the exception.</param>
    /// <param name="ex">Wrapped exception.</param>
    /// <returns>Unwrapped exception.</returns>
    internal static Exception TranslateDomainException(ValidatingComponent targetEntity, Exception ex)
    {
        System.Exception retval = ex;

        //Test for wrapped exception.

        //test for ValidationException
        if (ex is Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException)
        {
            var valEx = (Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException)ex;
            var myProblemList = new ValidationProblemList();
            // Wrapped problems are converted against the target entity into domain problem types
            // before the new exception is built.
            ValidatingComponent.ConvertWrappedProblemList(targetEntity, valEx.ProblemList, myProblemList);
            retval = new Exceptions.ValidationException(myProblemList);
        }

        return retval;
    }
}
