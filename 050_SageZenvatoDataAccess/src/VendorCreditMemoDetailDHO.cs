using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Defines the DHO/entity representing the Vendor Credit Memo Detail properties.
	/// </summary>
	/// <remarks>
	/// This&nbsp;<see cref="EntityDHO"/>, used with the <see cref="VendorCreditMemoDLO"/> class, handles selecting, inserting, 
	/// updating, and deleting Vendor Credit Memo Detail records from the relational database table 
	/// specified in the <see cref="VendorCreditMemoDLO.TableName"/> property.
	/// 
	/// <para>For more information on Data Access Layer Object and DHO/entity conventions used in the Zenvato Accounting 
	/// Business Object Library, refer to the "Zenvato Object Framework Developer's Guide."</para>
	/// </remarks>
	/// <example>The following code example contains commented pseudocode illustrating the steps 
	/// typically taken when working with a DLO and DHO derived from this base class.
	/// 
	/// <code lang="CS">namespace MyApplication
	/// {
	///     using System;
	///     using System.Collections.Generic;
	///     using Sage.Zenvato.DataAccess;
	///     using Sage.SBD.ACS.Framework.DataAccess;
	///     using Sage.SBD.ACS.Framework.DataTypes;
	/// 
	///     public class Example
	///     {
	///         public static void ExampleFunction()
	///         {
	///             // Get filtered collection of DHOs.
	///             string whereClause = "LegalName like 'C%'";
	///             EntityDHOCollection dhoCollection = VendorCreditMemoDetailDHO.GetEntities(whereClause);
	///             foreach(VendorCreditMemoDetailDHO dho in dhoCollection)
	///             {
	///                 // Do something...
	///             }
	/// 
	///             // Update a DHO.
	///             VendorCreditMemoDetailDHO dho = (VendorCreditMemoDetailDHO)VendorCreditMemoDetailDHO.GetEntity(VendorCreditMemoDetailDHO.GetKey());
	///             // Do stuff to dho.  eg. dho.LastUsedDate = DateTime.Now;
	///             // API: Change header fields in srcDHO...
	///             // API: The detail records on the other extreme are represented by the dhoDetails parameter.
	///             dho.Update();
	///             EntityDHO.SaveChanges(dhoDetails, dho);
	///     
	///             // Delete a DHO.
	///             dho.Delete();
	///             EntityDHO.SaveChanges(dho);
	///     
	///             // Insert a DHO.
	///             dho = (VendorCreditMemoDetailDHO)EntityDHO.NewEntity(typeof(VendorCreditMemoDetailDHO));
	///             // Do stuff to dho.  eg. dho.SortName = "Fred";
	///             // API: Give the detail record a sequential PostOrder value.
	///             dhoDetails2 = new EntityDHOCollection();
	/// 
	///             // Populate dhoDetails2 with the other details (line items).
	///             dhoDetails2.Add(dho);
	///             EntityDHO.SaveChanges(dhoDetails2, dho);
	///         }
	///     }
	/// }</code>
	/// </example>
	[Serializable]
	public class VendorCreditMemoDetailDHO : PurchaseInvoiceDetailDHO
	{
		/// <summary>
		/// Constructs an empty <see cref="VendorCreditMemoDetailDHO"/> with default values.
		/// </summary>
		public VendorCreditMemoDetailDHO()
			: base()
		{
			// Every new detail starts in the vendor credit memo journal.
			Journal = JournalType.Purchase;
		}

		#region EntityDHO Overrides

		/// <summary>
		/// Gets a <see cref="KeyInfo">key struct</see> that is derived from the DHO's properties that correspond to the primary key columns of the table associated with the paired Data Access Layer Object (DLO).
		/// </summary>
		/// <value>A specific instance of the <see cref="KeyInfo">key struct</see>.</value>
		public override KeyInfoBase Key
		{
			// The key is built from GUID alone, so two details with the same GUID are the same
			// entity.
			get { return new KeyInfo<Guid>(GUID); }
		}

		/// <summary>
		/// Gets which group a property belongs to.
		/// </summary>
		/// <param name="propertyName">The property name in the DHO.</param>
		/// <returns>The group number.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// No property is assigned to a group, so IsPropertyLoaded always defers to the base
			// check.
			return -1;
		}

		/// <summary>
		/// Called to check if the property has been loaded.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>True if the property has been loaded, false otherwise.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int group = GetGroupNumber(propertyName);
			// Only a non-negative group number names a load group; -1 means the property has none.
			if (0 <= group)
			{
				return HasGroupBeenLoaded(group);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}

		/// <summary>
		/// Makes a deep copy of all DHOs in this instance hierarchy, their associated DHO collections, and their identity contents.
		/// </summary>
		/// <remarks> 
		/// <para>This DHO is derived from &nbsp;<see cref="ZenvatoDHO"/> and uses its implementation of 
		/// <see cref="ZenvatoDHO.Clone">Clone()</see> that, after disabling RevisionTracking on the DHO clone, 
        /// defers to the platform's&nbsp;<see cref="ICloneable"/> interface that relies on the runtime's metadata (reflection) to 
        /// recursively copy ID fields, nested DHOs, and DHO Collections. 
		/// After Cloning finishes, RevisionTracking is restored to what it was on <b>this</b> instance.
		/// This also handles incrementing the Clone's Revision (i.e. setting it to 1 higher than
		/// <b>this</b> instance's Revision), and causing the clone to be treated as a new DHO (<see cref="EntityDHO.IsNew">IsNew</see> = <span class="code">true</span>, 
		/// <see cref="EntityDHO.IsAdded">IsAdded</see> = <span class="code">true</span>), and when <see cref="EntityDHO.SaveChanges(EntityDHO[])">EntityDHO.SaveChanges(EntityDHO[])</see>
		/// is called the clone will be inserted into the DB.
		/// </para>
		/// <para>If you wish to use a customized DHO Cloning Process, override this method.&nbsp;Or, you could 
        /// mark individual properties with <span class="code">[DHOCopyBehavior(CopyBehaviorType.DoNotCopy)]</span> 
        /// which will indicate properties that should not be copied during Cloning.&nbsp;You could also 
		/// mark an entire DHO Class with <span class="code">[DHOCopyBehavior(CopyBehaviorType.DoNotCopy)]</span>.
		/// </para>
		/// <para> <b><i>Note</i></b>:&nbsp;<i>DLOs are not cloneable and are not copied during this process.</i>
		/// </para>
		/// </remarks>
		/// <returns>
		/// A deep copy of this DHO instance hierarchy.
		/// </returns>
		public override object Clone()
		{
			// The base clone is cast to this type so callers get a VendorCreditMemoDetailDHO back.
			VendorCreditMemoDetailDHO clone = (VendorCreditMemoDetailDHO)base.Clone();
			return clone;
		}

		#endregion // EntityDHO Overrides

	} // VendorCreditMemoDetailDHO
} // Sage.Zenvato.DataAccess
