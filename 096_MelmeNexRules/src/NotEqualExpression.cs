using System;
using System.Diagnostics.Contracts;

namespace MelmeNex.Rules
{
  /// <summary>
  /// A Binary Expression that determines if given left arguement
  /// does not equals the right arguement. 
  /// Yields true is the arguements do not match
  /// Yields false if the arguements match
  /// </summary>
  [Serializable]
  public class NotEqualExpression : BinaryExpression
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public NotEqualExpression()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="left">Instance of Expression</param>
    /// <param name="right">Instance of Expression</param>
    public NotEqualExpression(Expression left, Expression right)
    {
      Left = left;
      Right = right;
    }

    #endregion

    public override uint Version
    {
      get; set;
    }

    #region Expression members

    internal override Type ValueType
    {
      get { return ms_valueType; }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Evaluates the left and right arguements.
    /// Yields a boolean value determining if the arguements do not match.
    /// </summary>
    /// <returns>Object</returns>
    internal override object Evaluate(BaseRuleEventArg args)
    {
      bool result = false;

      //If we are serving as a virtual root to the individual actions we will not be evaluating anything but the
      //temporal constraints.
      //All other cases of virtual root yield the ree value since they are part of the conditinal clause
      if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
      {
        result = TestTemporalConstraints();
      }
      else
      {
        //The evaluatoin result
        bool evaluationResult = false;

        //Gets the left & right hand side of the ne statement.
        object leftVal = Left.Evaluate(args);
        object rightVal = Right.Evaluate(args);

        //If either side evaluates to null we cannot proceed, the binary expression evaluates to false.
        if (leftVal != null && rightVal != null)
        {
          //We must convert to string as sometimes comparing different types can bomb the system 
          evaluationResult = (leftVal.ToString() != rightVal.ToString());
        }

        if (HasTemporalConstraints)
        {
          // With temporal constraints a false comparison skips usage logging and the constraint
          // test, and the result stays false.
          if (evaluationResult)
          {
            LogUsage();
            result = TestTemporalConstraints();
          }
        }
        else
        {
          result = evaluationResult;
        }

      }
      // OnEvaluated runs on both paths so listeners see every outcome.
      OnEvaluated(result, args);
      return result;
    }
    #endregion

    #region Static members

    // Assigned in static ctor.
    private static Type ms_valueType;
    static NotEqualExpression()
    {
      ms_valueType = typeof(bool);
    }

    #endregion
  }
}
