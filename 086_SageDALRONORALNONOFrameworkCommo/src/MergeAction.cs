namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public enum MergeAction
	{
		None,

		PullValue,

		Fail,

		// Names the callers in other parts use for the same two decisions.
		ReplaceCurrentValue = PullValue,
		UseOther = PullValue,
		Conflict = Fail,
		CantMerge = Fail
	}
}
