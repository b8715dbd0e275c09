using System.Collections.Generic;
 
namespace MelmeNex.Core
{
	/// <summary>
	/// This is a return type enumeration for a chained service execution.
	/// </summary>
	public enum ChainedSrvcRC
	{
		/// <summary>
		/// The service ended exceedingly well
		/// </summary>
		Ok = 1,

		/// <summary>
		/// The service experienced some sort of failure
		/// </summary>
		Error = 0,

		/// <summary>
		/// The step stopped the chain.
		/// </summary>
		Aborted = 2
	}

	/// <summary>
	/// The bare minimum interface: two methods, really.  
	/// There have been classes that once implemented IAdvisorChainedService and wanted something a little 
	/// different.  Those classes need not touch how the consumer discovers them, thru the TargetProvider, but 
	/// should otherwise remain unencumbered by the IAdvisorChainedServices definition
	/// Program Development usage: we want to expose in the rule language a Step that can GetOrgSetting("the setting"),
	/// this is clearly a callout to a service, and it is hard to signil those kinds of an event any more elegantly
	/// than to register this very interface. 
	/// </summary>

	public interface IAdvisorChainedService : IAdvisorService
	{
		/// <param name="ruleArg">
		/// The rule-eval authority collects rule authors "what if" params to give the service some push.
		/// For example, a rule author might pass a this into GetOrgSetting(THIS), to give a percentage
		/// variance of the setting.
		/// </param>
		/// <param name="stepArgs">in the case of a client rule, this is a guid for a transaction store</param>
		/// <param name="returnValues">content with a informative name that the client and service mutually</param>
		ChainedSrvcResult Execute(object ruleArg, 
			                      Dictionary<string, object> stepArgs, 
			                      Dictionary<string, object> returnValues);
	}
}
