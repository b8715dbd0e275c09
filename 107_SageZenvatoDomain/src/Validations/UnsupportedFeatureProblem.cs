/*
 * Validation problem for an unsupported feature, built from a wrapped framework problem and its
 * parent component, or directly from severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class UnsupportedFeatureProblem : ValidationProblem
{
    internal UnsupportedFeatureProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem)
    {
    }

    internal UnsupportedFeatureProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg)
    {
    }
}
