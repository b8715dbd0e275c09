/*
 * View for the update screen: the injected view model becomes its DataContext, which the XAML
 * bindings read.
 */
using TordalorAppDeployInfrastructure;
using System.Windows;
using System.Windows.Controls;

namespace UpdateModule {
    public partial class UpdateProgress : UserControl, IUpdateProgressView {

        public UpdateProgress(IUpdateProgressViewModel viewModel) {
            InitializeComponent();
            this.ViewModel = viewModel;
        }

        public IViewModel ViewModel {
            get {
                // The getter casts DataContext back, so a DataContext of another type set
                // elsewhere would throw InvalidCastException.
                return (IUpdateProgressViewModel)this.DataContext;
            }
            set {
                this.DataContext = value;
            }
        }
    }
}
