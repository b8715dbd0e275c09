namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public delegate void ExpressionResultChangedHandler();   

    public interface IEvaluateValue
    {
        void Evaluate();      
    }  
    
    /// <summary>
    /// An operator yields a TrueFalse result and is told when an operand changes, so it can
    /// evaluate again.
    /// </summary>
    public interface IOperator : IEvaluateValue
    {
        /*The interface must have a value that evaluates to a true/false value.*/
        TrueFalse Value { get; }

        /*The operator must have a way to know when a significant operand changes.*/
        void Notify_OperandNodeChange();
    }

    /*Allows for just an operand to provide a true/false value, i.e. a boolean literal
     *or a boolean variable.*/
    public interface ITrueFalseValue
    {
        TrueFalse Value { get; }
    }


    /// <summary>
    /// The operand is given its operator so it can call Notify_OperandNodeChange on it.
    /// </summary>
    public interface ICanNotifyOperand
    {
        IOperator Operator
        {
            set;
        }
    }
}
