// The view and view-model contracts of this module, missing from the first commit. UpdateModule.cs and
// UpdateProgress.xaml.cs share no imported namespace but UpdateModule, so they are declared here.
namespace UpdateModule
{
	using TordalorAppDeployInfrastructure;

	public interface IUpdateProgressView
	{
	}

	public interface IUpdateProgressViewModel : IViewModel
	{
	}
}
