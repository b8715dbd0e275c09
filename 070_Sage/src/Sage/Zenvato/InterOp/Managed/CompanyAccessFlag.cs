/*
 * Creates a single-user access object whose area is always Area.CompanyData.
 */
using System.Runtime.CompilerServices;

namespace Sage.Zenvato.InterOp.Managed
{
	public class CompanyAccessFlag : SingleUserAccess
	{
		#region Constructors

		public CompanyAccessFlag(SingleUserAccess.LockMode lockMode, string companyPath) : base(SingleUserAccess.Area.CompanyData)
		{
		}
		#endregion



	}
}
