using System;
using MelmeNex.Core;

namespace MelmeNex.Rules.Services
{
	/// <summary>
	/// A serializable object describing all details needed to deploy a rule.
	/// </summary>
	[Serializable]
	public class RuleDeploymentAction : ServiceData_Base
	{
		/// <summary>
		/// The request type to perform, i.e. POST, GET, etc.
		/// </summary>
		public string WebRequestType;
		/// <summary>
		/// The uri end point for the Rule Submission
		/// </summary>
		public string UriEndPoint;
	}
}
