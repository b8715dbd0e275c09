using System;
using System.Linq;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;

	namespace Bratalin.NuForms.AufInterop
		{
		/// <summary>
		/// Picked by bindings whose expression is TRANSTYPECALC; maps the source's transaction type
		/// to a live or test flag.
		/// </summary>
		public class TransactionTypeCalculator : IValueResolver<Entity, string>
			{
			public string ResolverName
				{ get { return "TRANSTYPECALC"; }}
				
			/// <summary>
			/// The expression argument is ignored; the value always comes from
			/// ReportTransactionType, compared case-insensitively.
			/// </summary>
			public string GetValue (Entity dataSource, string expr)
				{
				// Get transaction type from source data to determine wheteher transaction is real or test.
				var _tranType = dataSource.GetType().GetValueAsNuFormFormattedString( dataSource, "ReportTransactionType" ).ToLower();
				// Set transaction type based on above value.
				if ( _tranType == "c" || _tranType == "1" )
					return "C";
				else if ( _tranType == "t" || _tranType == "2" )
					return "T";
				// Any other code gives an empty flag rather than an error.
				return "";
                }
			}
		}
