using Entity = Sage.Zenvato.Domain.Entities;
using SBD = Sage.DALRONO.RALNONO.Framework;

namespace Sage.Zenvato.Domain.Validations
{
    /// <summary>
    /// Defines a new class derived from ValidationProblem that exposes a
    /// VoidTransactionProblem
    /// </summary>
    public class VoidTransactionProblem : ValidationProblem
    {
        /// <summary>
        /// Message in the validation result when an attempt is made to change an existing voided transaction
        /// </summary>
        public const string Transaction_VoidedTransaction_Voidee = "Voided transactions cannot be edited";

        /// <summary>
        /// Message in the validation result when an attempt is made to edit a voiding transaction
        /// </summary>
        public const string Transaction_VoidedTransaction_Voider = "Voiding transactions cannot be edited";

        /// <summary>
        /// Message in the validation result for an attempt is made to delete a voided transaction
        /// </summary>
        public const string Transaction_Delete_VoidedTransaction = "Voided transactions cannot be deleted";

        /// <summary>
        /// Internal based constructor for VoidTransactionProblem
        /// </summary>
        internal VoidTransactionProblem(Entity.ValidatingComponent parent, SBD.DataTypes.ValidationProblem wrappedValidationProblem) : 
            base (parent, wrappedValidationProblem)
        {

        }

        /// <summary>
        /// Test based constructor for this class
        /// </summary>
        /// <param name="severity">The severity to be given to this validation</param>
        /// <param name="propertyName">The property path to give to the UserInputPath</param>
        /// <param name="msg">The message to be given to the validation problem</param>
        internal VoidTransactionProblem(ProblemSeverity severity, string propertyName, string msg) :
            base(severity, propertyName, msg)
        {

        }
    }
}
