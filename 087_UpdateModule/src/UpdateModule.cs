/*
 * Registers the update screen's view, view model and deployment service with the Unity container
 * when Prism initializes the module, and shows nothing in a region itself.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity; // the served Unity 5 package names its namespace Unity
using ZenroFen;
using TordalorAppDeployInterfaces;

namespace UpdateModule
{
    public class UpdateModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;

        public UpdateModule(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            _container.RegisterType<IUpdateProgressView, UpdateProgress>();
            _container.RegisterType<IUpdateProgressViewModel, UpdateProgressViewModel>();
            _container.RegisterType<IAppDeployService, ZenroFen.ZenroFen>();
            // The named object registration lets the view be resolved as object by its full type
            // name, which is the lookup Prism region navigation uses.
            _container.RegisterType<object, UpdateProgress>(typeof(UpdateProgress).FullName);

        }
    }
}
