/*
 * Validation problem about changing phase use; one constructor wraps a framework problem for a
 * parent component, the other takes severity, property name and message.
 */
using Sage.Zenvato.Domain.Entities;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Validations;

public class ChangePhaseUseProblem : ValidationProblem
{
    internal ChangePhaseUseProblem(ValidatingComponent parent, Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblem wrappedValidationProblem) : base(parent, wrappedValidationProblem) {}

    internal ChangePhaseUseProblem(ProblemSeverity severity, string propertyName, string msg) : base(severity, propertyName, msg) {}
}
