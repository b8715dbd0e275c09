/*
 * Registers the service with Windows at install time: it runs under the LocalSystem account,
 * starts automatically, and uses SmartPostingService.s_serviceName as both its service name and
 * display name.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;


namespace Sage.Zenvato.SmartPostingService
{
	/// <summary>
	/// RunInstaller(true) makes installation tools that look for installer classes in this assembly
	/// run this one.
	/// </summary>
	[RunInstaller(true)]
	public class ServiceInstaller : System.Configuration.Install.Installer
	{
        private System.ComponentModel.IContainer components;

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private System.ServiceProcess.ServiceInstaller serviceInstaller1;



		public ServiceInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();
 
 		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on explicit disposal; the finalizer path skips it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();

            this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;


            this.serviceInstaller1.Description = "The background process that does posting for Sage 50.";
            this.serviceInstaller1.DisplayName = SmartPostingService.s_serviceName;
            this.serviceInstaller1.ServiceName = SmartPostingService.s_serviceName;
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;

            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                                                                                      this.serviceProcessInstaller1,                                                                                      this.serviceInstaller1});

        }

        #endregion
    }
}
