/*
 * Lists the key vault storage kinds; KmsServices initialization handles only XMLFile.
 */
using System;

namespace Sage.Framework.KMS
{
	internal enum KeyVaultType
	{
		Memory = 0,
		XMLFile = 1,
		Pervasive = 2,
		MSSQL = 3
	};
}
