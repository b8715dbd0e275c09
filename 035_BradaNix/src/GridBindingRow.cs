using System;
using System.Collections.Generic;
using System.Text;
using DiagnosticTest;

namespace BradaNix
{
	/// <summary>
	/// The GridBindingRow class is used to bind to the row of a DataGridView to the tests for display in the UI.
	/// </summary>
	class GridBindingRow
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="test">The diagnostic test that this GridBindingRow object is wrapping and providing access to.</param>
		public GridBindingRow(IDiagnosticTest test)
		{
			this.Test = test;
			this.Selected = false;
		}

		/// <summary>
		/// Accessors for the members of this class.
		/// The DataGridView is able to access Public members that are not marked as [Browsable(false)].
		/// This means "properties" work, but "fields" do not work.
		/// </summary>
		public bool Selected { get; set; }
		public string Name { get { return Test.Name; } }
		public string Description { get { return Test.Description; } }
		public string Category { get { return Test.Category; } }

		public IEnumerable<string> Releases { get { return Test.Releases; } }

		/// <summary>
		/// Convert the IEnumerable<string> to a string for display in the grid.
		/// </summary>
		public string DisplayReleases
		{
			get
			{
				// Sorting a copy leaves the test's own Releases sequence unchanged. Products and
				// operating systems keep the order the test returns.
				List<string> list = new List<string>(this.Test.Releases);
				list.Sort();

				return MakeStringFromList(list);
			}
		}

		public IEnumerable<string> Products { get { return Test.Products; } }
		/// <summary>
		/// Convert the IEnumerable<string> to a string for display in the grid.
		/// </summary>
		public string DisplayProducts
		{
			get
			{
				return MakeStringFromList(this.Test.Products);
			}
		}


		public IEnumerable<string> OperatingSystems { get { return Test.OperatingSystems; } }

		/// <summary>
		/// Convert the IEnumerable<string> to a string for display in the grid.
		/// </summary>
		public string DisplayOperatingSystems
		{
			get
			{
				return MakeStringFromList(this.Test.OperatingSystems);
			}
		}


		public string Version { get { return Test.Version; } }
		public bool HasOptions { get { return Test.HasOptions; } }
		/// <summary>
		/// The grid shows "Options" only for tests that have options, and an empty cell otherwise.
		/// </summary>
		public string Options { get { if (Test.HasOptions) { return "Options"; } else { return string.Empty; } } }
		public string Status
		{
			get
			{
				// Running is checked first, so a row reads "Running..." even once Executed is set.
				// A failed test that threw reads "Error", and one that returned false reads
				// "Negative".
				if (Running) { return "Running..."; }
				else if (Executed)
				{
					if (Passed) { return "Complete"; }
					else if (ThrewException) { return "Error"; }
					else { return "Negative"; }
				}
				else { return "Not Executed"; }
			}
		}

		protected IDiagnosticTest Test { get; set; }

		public bool Running { get; set; }
		public bool Executed { get; private set; }
		public bool Passed { get; private set; }
		public bool ThrewException { get; private set; }

		/// <summary>
		/// ShowOptions method is used to display any options this diagnostic test may have that allow the user to change functionality.
		/// </summary>
		public void ShowOptions()
		{
			if (Test.HasOptions)
			{
				Test.SetOptions();
			}
		}

		/// <summary>
		/// Invoke the PrepareToExecute method of the DiagnosticTest class.
		/// </summary>
		/// <param name="logger"></param>
		/// <returns>True or False is passed through from the preparation of the test.</returns>
		public virtual bool PrepareToExecute(ResultLogger logger)
		{
			Test.Logger = logger;
			try
			{
				return Test.PrepareToExecute(); ;
			}
			catch
			{
				// The flag is recorded and the exception rethrown unchanged, so the caller still
				// handles the failure while the status remembers it.
				this.ThrewException = true;
				throw;
			}
		}

		/// <summary>
		/// Invoke the Execute method of the DiagnosticTest class which in turn runs the DiagnosticTest itself.
		/// </summary>
		/// <param name="logger"></param>
		public void Execute(ResultLogger logger)
		{
			// Executed is set before the call, so a test that throws still leaves the row executed
			// and its status shows "Error" instead of "Not Executed".
			this.Executed = true;
			Test.Logger = logger;
			try
			{
				this.Passed = Test.Execute();
			}
			catch
			{
				this.Passed = false;
				this.ThrewException = true;
				throw;
			}
		}

		/// <summary>
		/// Convert an input IEnumerable<string> into a string for display purposes. 
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		string MakeStringFromList(IEnumerable<string> list)
		{
			// needSeperator is true only before the first item, so ", " goes between items and
			// never leads. For example, ["A","B","C"] gives "A, B, C".
			StringBuilder builder = new StringBuilder();
			bool needSeperator = true;
			foreach (var item in list)
			{
				if (needSeperator) { needSeperator = false; }
				else { builder.Append(", "); }
				builder.Append(item);
			}
			string result = builder.ToString();
			// An empty list, or one whose items are all empty strings, shows as "ALL", so an empty
			// set reads as applying to every release, product or system.
			if (string.IsNullOrEmpty(result))
			{
				result = "ALL";
			}
			return result;
		}
	}
}
