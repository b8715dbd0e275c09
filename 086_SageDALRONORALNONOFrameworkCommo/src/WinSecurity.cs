using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
	#region WinSecurity Class
	public class WinSecurity
	{
		#region Constants
        /// <summary>
        /// Name format value passed to GetUserNameEx.
        /// </summary>
        public static readonly int NameSamCompatible = 2;
		#endregion
		
		#region DllImports

        [DllImport("secur32.dll", CharSet = CharSet.Auto)]
        public static extern int GetUserNameEx(int nameFormat, StringBuilder userName, ref uint userNameSize);

		#endregion
		
		#region Public methods
        /// <summary>
        /// Method to evaluate if current user has administrative rights?
        /// </summary>
        /// <returns>Returns true if user has administrative rights; otherwise false</returns>
		public static bool IsAnAdministrator()
		{
            // Checks the token of the current process; under UAC a non-elevated admin token
            // reports false here.
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
		}
		#endregion	
	}
	#endregion
}
