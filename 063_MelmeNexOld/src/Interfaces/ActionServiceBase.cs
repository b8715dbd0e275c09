#region Using Directives
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

using MelmeNex.Old.Utilities;

#endregion

namespace MelmeNex.Old.Interfaces
{
	#region ServiceBase
	/// <summary>
	/// Base for services that move action data to and from XML with XmlSerializer, keyed on a
	/// runtime or target type.
	/// </summary>
	public abstract class ServiceBase : IDataSerializable
	{
		/// <summary>
		/// Generic method to serialize an action's data to the provided XmlWriter.
		/// </summary>
		/// <param name="actionData">An object that contains a type that can be serialized using the XmlSerializer object.</param>
		public virtual void SerializeActionData(XmlWriter writer, object actionData)
		{
			if (actionData == null)
			{
				throw new ArgumentNullException("The actionData parameter must not be null.");
			}

			try
			{
				// Serialize the object.
				XmlSerializer xmlSerial = new XmlSerializer(actionData.GetType());
				xmlSerial.Serialize(writer,actionData);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Generic method to deserialize xml data into an action's data object type
		/// </summary>
		public virtual object DeserializeActionData(string xmlObject, Type targetType)
		{
			if (targetType == null)
			{
				throw new ArgumentNullException("The targetType parameter must not be null");
			}

			object retRuleAction = null;
			// Setting XmlResolver to null stops the reader from resolving external entities or DTD
			// references in the input. A null xmlObject makes StringReader throw before any
			// parsing.
			using(XmlReader xmlReader = new XmlTextReader(new StringReader(xmlObject)) { XmlResolver = null })
			{
				XmlSerializer xmlSerial = new XmlSerializer(targetType);
				retRuleAction = xmlSerial.Deserialize(xmlReader);
			}

			return retRuleAction;
		}
	}
	#endregion

	#region ActionServiceBase

	/// <summary>
	/// Provides common functionality that all ActionServices will use.
	/// </summary>
	public abstract class ActionServiceBase : ServiceBase, IActionService
	{
		/// <summary>
		/// Called automatically right before an action's behavior is performed.
		/// </summary>
		public event ExecuteActionDelegate PreActionExecution;

		/// <summary>
		/// Called automatically right after an action's behavior is performed.
		/// </summary>
		public event ExecuteActionDelegate PostActionExecution;

		/// <summary>
		/// Subscribers run before the derived service's own behavior.
		/// </summary>
		protected virtual void OnPreActionExecution(ActionDataContainer adc )
		{
			if( PreActionExecution != null )
			{
				PreActionExecution( this, adc );
			}
		}

		protected virtual void OnPostActionExecution(ActionDataContainer adc )
		{
			// The container is told the action ran before PostActionExecution subscribers see it.
			adc.OnActionExecuted();

			if( PostActionExecution != null )
			{
				PostActionExecution( this, adc );
			}
		}

		/// <summary>
		/// Gets or sets the classification of action data that this service can perform.
		/// </summary>
		public string Classification { get; set; }

		/// <summary>
		/// Primary method of the IActionService interface.  It simply defines
		/// the default event calls before and after the action execution. The behavior
		/// of the action can be override in ExecuteActionInternal.
		/// </summary>
		/// <param name="sender">The sending object.</param>
		/// <param name="dataContainer">Data defined by the action that is to be performed.</param>
		public virtual void ExecuteAction(object sender, ActionDataContainer dataContainer )
		{
			// The order is fixed: pre hooks, then the derived behavior, then post hooks. If
			// ExecuteActionInternal throws, neither the post hooks nor OnActionExecuted run.
			OnPreActionExecution( dataContainer );
			ExecuteActionInternal(sender, dataContainer);
			OnPostActionExecution( dataContainer );
		}

		/// <summary>
		/// Override this method to define the action's behavior.
		/// </summary>
		/// <param name="sender">The sending object.</param>
		/// <param name="dataContainer">Data defined by the action that is to be performed.</param>
		protected abstract void ExecuteActionInternal(object sender, ActionDataContainer dataContainer );


		/// <summary>
		/// Called by IP to let the action service know it's about to be shut down.
		/// </summary>
		public virtual void Shutdown() 
		{ 
		}
     
   
		/// <summary>
		/// This method is the main entry point to initiate the serialization process
		/// for the specific action data that this service can service.
		/// </summary>
		/// <param name="actionData">Specific action data that is to be serialized.</param>
		public abstract IActionData PrepareActionData(object actionData);
	}
	#endregion

	#region SignalActionService
	/// <summary>
	/// Raises the container's signal. It has no serialized action data of its own.
	/// </summary>
	public class SignalActionService : ActionServiceBase
	{
    
		/// <summary>
		/// Classification handled by the signal action service.
		/// </summary>
		public static string CLASSIFICATION = "SignalAction";

		public SignalActionService()
		{
			Classification = SignalActionService.CLASSIFICATION;
		}

		#region overidden methods
		/// <summary>
		/// A container that is not a SignalActionDataContainer is ignored, and its Result is left
		/// unchanged.
		/// </summary>
		protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
		{
			SignalActionDataContainer signalAdc = dataContainer as SignalActionDataContainer;
			if (signalAdc != null)
			{
				signalAdc.OnSignal( signalAdc );
				dataContainer.Result = ActionResult.Passed;
			}
		}

		/// <summary>
		/// The signal service never builds action data, so this is always null.
		/// </summary>
		public override IActionData PrepareActionData(object actionData)
		{
			return null;
		}

		/// <summary>
		/// Always null. The base XML path is bypassed because this service has no data to read.
		/// </summary>
		public override object DeserializeActionData(string xmlObject, Type targetType)
		{
			return null;
		}
		#endregion
	}
	#endregion

	#region SignalActionServiceFactory
	public class SignalActionServiceFactory : IActionServiceFactory
	{
		static private readonly SignalActionServiceFactory s_instance = new SignalActionServiceFactory();
    
		public static SignalActionServiceFactory Instance
		{ 
			get { return s_instance; }
		}

		/// <summary>
		/// Unlike the other factories, each call builds a new service instance.
		/// </summary>
		public IActionService Create()
		{ 
			IActionService instance = new SignalActionService();
			return instance;
		}

	}
	#endregion
}
