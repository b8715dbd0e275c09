/*
 * Adds a setter to ITrueFalseValue that takes a TrueFalse.
 */
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
	public interface ITrueFalseVariable : ITrueFalseValue
	{
		void SetValue(TrueFalse value);
	}
}
