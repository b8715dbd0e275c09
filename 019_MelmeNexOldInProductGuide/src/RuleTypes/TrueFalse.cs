/*
 * NotSet is zero, so a default TrueFalse is unset. The Flags attribute lets the values be
 * combined.
 */
using System;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
	[Flags]
	public enum TrueFalse
	{
		NotSet = 0, False = 1, True = 2
	};
}
