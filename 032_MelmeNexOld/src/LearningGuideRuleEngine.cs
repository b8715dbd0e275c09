using MelmeNex.Old.InProductGuide.Rules;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old
{
	/// <summary>
	/// Creates a new instance of the IPA <see cref="MelmeNex.Old.InProductGuide.Rules.IpaRulesEngine"/>.
	/// </summary>
	public class LearningGuideRuleEngine
	{
		/// <summary>
		/// Factory that returns the rule engine.
		/// </summary>
		public static IIpaRuleEngine GetRuleEngine()
		{
			// Each call builds a separate engine; no instance is shared or cached between callers.
			IpaRulesEngine engine = new IpaRulesEngine();
			return engine; 
		}
	}
}
