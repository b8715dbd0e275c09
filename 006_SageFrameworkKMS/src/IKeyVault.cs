/*
 * Declares the storage contract for key records: lookup by key ID or category, insertion, blank
 * KEK and DEK creation, choosing each category's current DEK, and bracketing bulk updates.
 */
using System.Collections.Generic;
using Sage.Framework.KMS.Interfaces;

namespace Sage.Framework.KMS
{
	/// <summary>
	/// Interface that specifies the methods for persisting keys.  
	/// </summary>
	internal interface IKeyVault
	{
		Interfaces.IKeyData GetDEKByCategory( int categoryID );
		Interfaces.IKeyData GetKey( int keyID );
		/// <summary>
		/// KmsServices loops over this list to create keys for every category.
		/// </summary>
		List<int> Categories { get; }

		int CurrentMasterKeyId { get; }
		void InsertKey( Interfaces.IKeyData key );
		Interfaces.IKeyData CreateBlankKEKData( );
		Interfaces.IKeyData CreateBlankDEKData( );
		void SetCurrentDEK( int categroy, int keyID );

		Dictionary<int, Interfaces.IKeyData> GetAllDEKs( );
		Dictionary<int, Interfaces.IKeyData> GetAllKeys( );

		void BeginUpdate();
		void EndUpdate();
	}
}
