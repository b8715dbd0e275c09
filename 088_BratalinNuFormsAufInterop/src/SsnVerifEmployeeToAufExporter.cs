using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.SsnVerif;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.AufInterop.Properties;

namespace Bratalin.NuForms.AufInterop
	{
	/// <summary>
	/// Exports social security number verification employees, one record per record type for the
	/// payer and for each employee.
	/// </summary>
	public class SsnVerifEmployeeToAufExporter : PayeeToAufExporter<SsnVerifEmployee>
		{
		// ================================================================ //
		#region Constructors

		public SsnVerifEmployeeToAufExporter (Payer payer, int filingYear) : base(
			payer, 
			new PayeeToAufExportBindingsFileReader().Parse(Resources.SSN_VERIF_IMPORT_2010_nuform_auf_export_bindings).ToList<PayeeToAufExportBinding>(), 
// List of value resolvers for specialized export processing
			new List<IValueResolver<Entity, string>>(),
			filingYear )
			{ }

		/// <summary>
		/// Takes bindings directly instead of reading the embedded binding resource, with no extra
		/// value resolvers.
		/// </summary>
		public SsnVerifEmployeeToAufExporter (Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear) : base(
			payer, bindings,
// List of value resolvers for specialized export processing
			new List<IValueResolver<Entity, string>>(),
			filingYear )
			{ }

		#endregion // Constructors
		// ================================================================ //
		#region Private Methods

		protected override void PrepareForExport (out PayeeToAufExportData exportData, out AufFile result)
			{
			// Both out values must be assigned here; the payer's records are written first into
			// this new file.
			exportData = new PayeeToAufExportData();
			result = new AufFile();

			// Build a records for the Payer/Transmitter
			_addStandardRecords( Payer, result, PayerBindings );
			}

		/// <summary>
		/// Each call appends a fresh set of records, so one employee never shares a record object
		/// with another.
		/// </summary>
		protected override void ExportPayee (SsnVerifEmployee payee, PayeeToAufExportData exportData, AufFile result)
			{
			// Build a records for each empoyee (including the Company, Payerm and Setup records)
			_addStandardRecords( payee, result, PayeeBindings );
			}

		/// <summary>
		/// Sort Records list so that all Company records come before everything else
		/// </summary>
		protected override void FinishExport (AufFile result)
			{
			// Stable reorder: company records keep their relative order, then all others follow in
			// their original order.
			var newRecordList = new List<AufRecord>();
			newRecordList.AddRange( result.Records.Where(r => r.RecordType == "CMP") );
			newRecordList.AddRange( result.Records.Where(r => r.RecordType != "CMP") );
			result.Records = newRecordList;
			}

		// -------------------------------- //
		/// <summary>
		/// Only records that are from the same value expression source need to be handled in this method
		///  so that they can share the same internal object instance.
		/// </summary>
		private void _addStandardRecords (Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
			{
			// Only deal with non-PIM bindings here.
			var _records = bindings.Where( b => string.IsNullOrEmpty( b.PimCode ) ).ToList();
			// Holds at most one record per record type, so fields bound to the same type land in
			// one object.
			var _newRecords = new List<AufRecord>();

			foreach ( var _binding in _records )
				{
				string value = _getAufValue( entity, _binding );
				// BindTo must contain a dash, as in "CMP-Name" giving type CMP and field Name;
				// without one, split[1] throws.
				var split = _binding.BindTo.Split( "-".ToCharArray() );
				string recordType = split[0];
				string fieldName = split[1];

				// Look for existing record
				var _recordEntry = _newRecords.Where( r => r.RecordType == recordType ).SingleOrDefault();
				// SingleOrDefault cannot see duplicates here because each type is added only once.
				if ( _recordEntry == null )
					{
					_recordEntry = new AufRecord { RecordType = recordType };
					_newRecords.Add( _recordEntry );
					}
				// A later binding to the same field overwrites the earlier value.
				_recordEntry[fieldName] = value;
				}
			// Add to result
			result.Records.AddRange( _newRecords );
			}

		/// <summary>
		/// Missing named resolvers yield an empty string, but the default resolver must exist
		/// exactly once or Single throws.
		/// </summary>
		private string _getAufValue (IEntity dataSource, PayeeToAufExportBinding bindingDef)
			{
			IValueResolver<Entity, string> _resolver = null;
			
			// Default binding type uses the value resolver with an empty name
			if ( bindingDef.BindingType == PayeeToAufBindingType.Property )
				_resolver = PropertyResolvers.Where( r => r.ResolverName == "" ).Single();
			else
				_resolver = PropertyResolvers.Where( r => r.ResolverName == bindingDef.PropertyExpr ).SingleOrDefault();
			// An empty string, not null, is written for fields with no matching resolver.
			if ( _resolver == null ) return "";
			
			return _resolver.GetValue( (Entity)dataSource, bindingDef.PropertyExpr );
			}

		#endregion // Private Methods
		} // End of class
	} // End of Namespace
