// Stands in for Prism 4 (Microsoft.Practices.Prism.dll: Modularity, Regions, Events, Commands), which no
// registry here serves. Only the members that 087_UpdateModule and its (missing) update shell call.
namespace Microsoft.Practices.Prism.Modularity
{
	/// <summary>A module the shell's bootstrapper creates and initializes.</summary>
	public interface IModule
	{
		void Initialize();
	}
}

namespace Microsoft.Practices.Prism.Regions
{
	/// <summary>The shell's region manager; the module only keeps it.</summary>
	public interface IRegionManager
	{
	}
}

namespace Microsoft.Practices.Prism.Events
{
	using System;
	using System.Collections.Generic;

	public abstract class EventBase
	{
	}

	/// <summary>An event of one payload type; subscribers run on the publisher's thread.</summary>
	public class CompositePresentationEvent<TPayload> : EventBase
	{
		private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

		public void Subscribe(Action<TPayload> action)
		{
			lock (_subscribers) _subscribers.Add(action);
		}

		public void Publish(TPayload payload)
		{
			Action<TPayload>[] subscribers;
			lock (_subscribers) subscribers = _subscribers.ToArray();
			foreach (var s in subscribers) s(payload);
		}
	}

	public interface IEventAggregator
	{
		TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
	}

	/// <summary>Hands out one instance per event type.</summary>
	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			lock (_events)
			{
				EventBase e;
				if (!_events.TryGetValue(typeof(TEventType), out e))
				{
					e = new TEventType();
					_events[typeof(TEventType)] = e;
				}
				return (TEventType)e;
			}
		}
	}
}

namespace Microsoft.Practices.Prism.Commands
{
	using System;
	using System.Windows.Input;

	/// <summary>A command that calls delegates for Execute and CanExecute.</summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
		{
			_execute = executeMethod;
			_canExecute = canExecuteMethod;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute();
		}

		public void Execute(object parameter)
		{
			_execute();
		}

		public void RaiseCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
