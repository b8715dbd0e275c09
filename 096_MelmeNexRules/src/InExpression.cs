using System;
using System.Collections;
using System.Diagnostics.Contracts;

namespace MelmeNex.Rules
{
  /// <summary>
  /// An In Expression determines if a given argument is found within the given array
  /// of arguements.
  /// Yields True if the left symbol is found somewhere within the collection specified by the right symbol.
  /// Yields False if the left symbol is not found within the collection specified by the right symbol.
  /// </summary>
  [Serializable]
  public class InExpression : BinaryExpression
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public InExpression()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="left">Instance of Expression</param>
    /// <param name="right">Instance of Expression</param>
    public InExpression(Expression left, Expression right)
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
      get
      {
        return ms_valueType;
      }
    }

    internal override object Evaluate(BaseRuleEventArg args)
    {
      bool successFlag = false;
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
        //Get the value of the left & right side of the in statement.
        object leftVal = Left.Evaluate(args);
        object rightVal = Right.Evaluate(args);

        // A right side that is not an IList, such as a single value or a string, gives false
        // rather than an error.
        if (leftVal != null && rightVal != null && rightVal is IList)
        {
          IList list = (IList)rightVal;
          //The expression evaluates to true if the list contains the left value.
          successFlag = list.Contains(leftVal);

        }

        if (HasTemporalConstraints)
        {
          if (successFlag)
          {
            LogUsage();
            result = TestTemporalConstraints();
          }
        }
        else
        {
          result = successFlag;
        }
        // OnEvaluated is called only on this branch; the temporal-only path returns without
        // raising it.
        OnEvaluated(result, args);
      }
      return result;
    }


    #endregion

    #region Static members

    // Assigned in static ctor.
    private static Type ms_valueType;
    static InExpression()
    {
      ms_valueType = typeof(bool);
    }
    #endregion
  }
}
