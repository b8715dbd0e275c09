using System;
using System.Windows.Forms;
using MelmeNex.Old.Interfaces;
using System.Runtime.CompilerServices;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    /// <summary>
    /// Represents the 'AND' hidden logic gate(idea).  Since we can't seem to _name_ it such we'll call it the 'and'
    /// operator.  This class evaluates and AND expression.  We'll have a property 
    /// which inside of it's setter will attach itself to the operand variables which 
    /// are capable of notifying(ICanNotifyOperand).  When an operand calls
    /// Operator.Notify_OperandChange(), this class will re-evaluate the expression and notify whomever
    ///  is attached to its exposed event.
    /// </summary>
    public class AndOperator : IOperator, IEvaluateValue, ITrueFalseValue, ICanNotifyOperand
    {
        /// <summary>
        /// Both operands may be any object, but Evaluate casts each non-null operand to
        /// ITrueFalseValue without a check, so a non-null operand must implement it.
        /// </summary>
        public AndOperator(object leftOperand, object rightOperand)
        {
            OperandNodeL = leftOperand;
            OperandNodeR = rightOperand;

            // Operands that can notify are wired to this operator so a trigger change bubbles up
            // the expression tree.
            ICanNotifyOperand can = leftOperand as ICanNotifyOperand;
            if (can != null)
                can.Operator = this;
            can = rightOperand as ICanNotifyOperand;
            if (can != null)
                can.Operator = this;
        }

        public TrueFalse Value
        {
            get
            {
                //if one is false, we are false
                if ((_valValue & TrueFalse.False) == TrueFalse.False)
                    return TrueFalse.False;
                return _valValue;
            }
        }

        protected object OperandNodeL { get; set; }
        protected object OperandNodeR { get; set; }
        private TrueFalse _valValue;

        #region IOperator Members

        public IOperator Operator { private get; set; }

        public void Evaluate()
        {
            // Reset on every call so a stale result never survives; with both operands null the
            // result stays NotSet.
            _valValue = TrueFalse.NotSet;

            ITrueFalseValue leftOperand;
            IEvaluateValue leftOperand_evaluate;

            ITrueFalseValue rightOperand;
            IEvaluateValue rightOperand_evaluate;

            if (OperandNodeL != null)
            {
                leftOperand = OperandNodeL as ITrueFalseValue;
                leftOperand_evaluate = OperandNodeL as IEvaluateValue;

                if (leftOperand_evaluate != null)
                    leftOperand_evaluate.Evaluate();

                // A zero operand value forces zero, and the right operand is then skipped (short
                // circuit), leaving the result at zero.
                _valValue = (leftOperand.Value == 0) ? 0 : _valValue | leftOperand.Value;
            }

            // The right side is evaluated only while the left side has produced a non-zero value.
            if ((_valValue != 0) && (OperandNodeR != null))
            {
                rightOperand = OperandNodeR as ITrueFalseValue;
                rightOperand_evaluate = OperandNodeR as IEvaluateValue;

                if (rightOperand_evaluate != null)
                    rightOperand_evaluate.Evaluate();

                _valValue = (rightOperand.Value == 0) ? 0 : _valValue | rightOperand.Value;
            }
        }

        #endregion

        /// <summary>
        /// An AND never raises its own event; it only forwards the change to the parent operator,
        /// if one is set.
        /// </summary>
        public void Notify_OperandNodeChange()
        {
            if (Operator != null)
                Operator.Notify_OperandNodeChange();
        }
    }

    /// <summary>
    /// Represents the "==0" hidden logic gate(idea).  Since we can't seem to _name_ it such we'll call it the 'equal'
    /// operator.  This class evaluates an equal expression (being it's sole "operand").  We'll have a property 
    /// which inside of it's setter will attach itself to the underlying operand.  When an operand calls
    /// Operator.Notify_OperandChange(), this class will re-evaluate the expression and notify whomever
    /// is attached to its exposed event.
    /// </summary>
    public class EqualOperator : IOperator, IEvaluateValue
    {
        public event ExpressionResultChangedHandler ExpressionResultChangedEvent;

        public EqualOperator(object operand)
        {
            OperandNode = operand;
            ICanNotifyOperand can = operand as ICanNotifyOperand;
            if (can != null)
                can.Operator = this;
        }

        public TrueFalse Value { get; protected set; }
        protected object OperandNode { get; set; }

        #region IOperator Members

        public IOperator Operator { private get; set; }

        /// <summary>
        /// Evaluates the operand.  (In this case the operand is an AndOperator)
        /// <remarks>Notify that this object edvaluated so there can be no ambiguity on wheter
        /// or not it should re-evaluate</remarks>
        /// </summary>
        public void Notify_OperandNodeChange()
        {
            // Every exception, including a thread abort, is swallowed so a failing rule never
            // reaches the hook provider that raised the window event.
            try
            {
                Evaluate();
                // Raised after every operand change, even if Value did not change, so listeners
                // must compare the value themselves.
                OnExpressionResultChanged();
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception) { }
        }

        public void Evaluate()
        {
            Value = TrueFalse.NotSet;

            if (OperandNode != null)
            {
                ITrueFalseValue thisOperand = OperandNode as ITrueFalseValue;
                IEvaluateValue thisOperand_evaluate = OperandNode as IEvaluateValue;

                if (thisOperand_evaluate != null)
                    thisOperand_evaluate.Evaluate();

                // Copies the operand's value unchanged. As with AndOperator, a non-null operand
                // must implement ITrueFalseValue.
                Value = thisOperand.Value;
            }
        }

        #endregion

        protected void OnExpressionResultChanged()
        {
            ExpressionResultChangedHandler handler = ExpressionResultChangedEvent;
            if (handler != null)
                handler();
        }
    }

    /// <summary>
    /// The TriggerVariable class is a ITrueFalse and a ICanNotify.  This class will be the instance
    /// we use to let the InProductGuideEngine class know that some event has occurred.  The Rule's
    /// logic expression will be evaluated in turn,
    /// </summary>
    public class TriggerVariable : ITrueFalseValue, ICanNotifyOperand
    {
        public TrueFalse Value { get; protected set; }
        public IOperator Operator { private get; set; }

        /// <summary>
        /// Only a true call has any effect. False leaves Value as it was and sends no notification,
        /// so a trigger once set is never cleared here.
        /// </summary>
        public void OnTrigger(bool value)
        {
            if (value)
            {
                Value = TrueFalse.True;

                if (Operator != null)
                {
                    Operator.Notify_OperandNodeChange();
                }
            }
        }
    }
}
