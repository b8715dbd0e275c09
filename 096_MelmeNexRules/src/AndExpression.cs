using System;
using System.Diagnostics.Contracts;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
  /// <summary>
  /// An And Expression evaluates the left argument to determine if it is true.
  ///    If it it true the right argument is evaluated to determine if it is true
  /// or false. An And Expression yields whether or not both the left and right
  /// argument evaluated to true.
  /// 
  /// <ShortCircuit />
  /// Yeilds True if all of the arguements are True.
  /// Yeilds False if any of the arguements are false.
  /// </summary>
  [Serializable]
  public class AndExpression : BinaryExpression
  {
    #region Constructors

    /// <summary>
    /// Constructor for the "and" expression.
    /// </summary>
    public AndExpression()
    {
    }

    /// <summary>
    /// Constructor for the "and" expression
    /// </summary>
    /// <param name="left">Instance of Expression</param>
    /// <param name="right">Instance of Expression</param>
    public AndExpression(Expression left, Expression right)
    {
      Left = left;
      Right = right;
    }
    #endregion

    public override uint Version
    {
      get; set;
    }


    internal override Type ValueType
    {
      get { return ms_valueType; }
    }

    /// <summary>
    /// Evaluates the contained light expression on arguement1
    /// Evaluates the contained light expression on arguement2
    /// Yields whether the arguements yield true or false.
    /// 
    /// ShortCircuit: Yeilds True if all of the arguements are True.
    ///                   Yeilds False if any of the arguements are false.
    /// </summary>
    /// <returns>Object</returns>
    internal override object Evaluate(BaseRuleEventArg args)
    {
      // bail if we're out of time
      ThrowIfEvaluationThreadCancelled();

      bool result = false;

      //If we are serving as a virtual root to the individual actions we will not be evaluating anything but the
      //temporal constraints.
      //All other cases of virtual root yield the ree value since they are part of the conditinal clause
      if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
      {
        // When this node roots the actions, the operands are skipped and only the temporal
        // constraints decide the result.
        result = TestTemporalConstraints();
      }
      else
      {
        // The && short-circuits, so Right is not evaluated when Left is false; both operands must
        // give bool or the casts throw.
        bool evaluationResult = (bool)Left.Evaluate(args) && (bool)Right.Evaluate(args);
        if (HasTemporalConstraints)
        {
          // With temporal constraints a false conjunction skips usage logging and the constraint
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
      // Listeners are told of the result on every path, including the temporal-only one.
      OnEvaluated(result, args);
      return result;
    }
    #region Static members

    private static Type ms_valueType = typeof(bool);
    #endregion
  }
}
