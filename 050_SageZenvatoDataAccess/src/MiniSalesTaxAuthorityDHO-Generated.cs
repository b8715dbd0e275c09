using System;
#pragma warning disable 0108

namespace Sage.Zenvato.DataAccess
{
   /// <summary>
   /// A DHO for the <see cref="MiniSalesTaxAuthorityDHO" /> class.  This class
   /// is intended as a base class for the <see cref="MiniSalesTaxAuthorityDHO" /> class.  DO NOT
   /// make any changes to this class.  To make changes change the
   /// <see cref="MiniSalesTaxAuthorityDHO" /> class.
   /// </summary>
   [Serializable()]
   public partial class MiniSalesTaxAuthorityDHO : ZenvatoDHO
   {
      /// <summary>
      /// This is the default constructor.
      /// </summary>
      public MiniSalesTaxAuthorityDHO() 
		{
		}  
	
	
	
      /// <summary>
      /// This returns the key object that is associated with this object
      /// instance.  The <see cref="EntityDLO.PrimaryKeyColumnNames"/> property defines
      /// which columns in the database are used to create this key.
      /// </summary>
      /// <value>
      /// The key returned by this method.  All child classes overriding this
      /// method must return an object descended from <see cref="Sage.SBD.ACS.Framework.DataTypes.KeyInfoBase" />.
      /// </value>
      /// <remarks>
      /// The type of this object may change during the lifetime of the object instance
      /// when dealing with <see cref="AutoIncrementRecords" />.  This is because the
      /// auto-generated key may change for new records created.  Once a record has 
      /// been saved, the Key is guaranteed not to change.
      /// </remarks>
      public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
      {
         get
         {
				// As with the phase record, every read builds a Guid key, and reading it on a
				// record with no Guid assigns a new one.
				return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid> (this.Guid);
         }
      }
   }
}
