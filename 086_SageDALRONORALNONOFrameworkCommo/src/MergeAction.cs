namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public enum MergeAction
	{
		None,

		PullValue,

		Fail
	}
}
