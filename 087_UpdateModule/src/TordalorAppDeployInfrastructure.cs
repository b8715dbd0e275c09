// The update shell's infrastructure (namespace TordalorAppDeployInfrastructure), missing from the first
// commit and written from its uses in this module, its only user.
namespace TordalorAppDeployInfrastructure
{
	using System.ComponentModel;
	using Microsoft.Practices.Prism.Events;

	public interface IViewModel
	{
	}

	/// <summary>Raises PropertyChanged for the bound properties of a view model.</summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>Asks the shell to start the installed application; the payload is its entry point.</summary>
	public class LaunchAppEvent : CompositePresentationEvent<string>
	{
	}
}
