/*
 * Copies QuickBooks custom field label names from the settings data set into the vendor, customer
 * and job, employee and inventory defaults objects. For each row four setters run in turn; each
 * reads labels 1 to 5 of its kind, trims and shortens them, turns on the matching slot, and notes
 * in an index array which QuickBooks label filled that slot. A defaults object is saved only when
 * something changed, with property validation switched off while values are set and back on just
 * before saving. An error on one label is logged and that label is skipped, while an error
 * elsewhere is logged once and stops the remaining rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public class CustomFieldLabelsAdapter : ZenvatoEntityAdapter
	{
		/// <summary>
		/// Each array maps a slot to the zero-based QuickBooks label position, e.g. a non-empty
		/// CustomerCustomLabel3 sets m_custCustomFldsIdx[2] = 2.
		/// </summary>
		int[] m_empCustomFldsIdx = new int[5];
		int[] m_custCustomFldsIdx = new int[5];
		int[] m_vendCustomFldsIdx = new int[5];
        int[] m_itemCustomFldsIdx = new int[5];
        int[] m_jobsCustomFldsIdx = new int[5];
		/// <summary>
		/// Labels are cut to this many characters after trimming and trimmed again, so a space left
		/// at the cut is dropped.
		/// </summary>
		readonly int PAW_LENGTH_CUSTOM_FIELD_LABEL = 16;

		public override string ProgressName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.ProgressText");
			}
		}

		public override List<QuickBooksEntities> Dependencies
		{
			get
			{
				if (m_dependencies == null)
				{
					m_dependencies = new List<QuickBooksEntities>();
					// The labels come from the Settings data set, so Settings must be imported
					// first.
					m_dependencies.Add(QuickBooksEntities.Settings);
				}
				return m_dependencies;
			}
		}

		public override void ImportRecords(DataSet customFieldLabelsDataset, params DataTable[] associatedData)
		{
			// This cast sits outside the try, so a data set of another type throws to the caller
			// instead of being logged.
			DataTable customFieldLabelsTable = ((SettingsDataSet)customFieldLabelsDataset).CustomFieldLabels;

			try
			{
				// With several rows, a later non-empty label overwrites the same slot, while an
				// empty one leaves the earlier value.
				foreach (SettingsDataSet.CustomFieldLabelsRow row in customFieldLabelsTable.Rows)
				{
					this.SetAPDefaultsCustomFieldLabels(row);
					this.SetARDefaultsCustomFieldLabels(row);
					this.SetPRDefaultsCustomFieldLabels(row);
					this.SetInvtDefaultsCustomFieldLabels(row);
				}
			}
			catch (Exception ex)
			{
				QuickBooksConversionLogFile.Instance.ExceptionFormat(LogFile.LogCategory.QuickBooksImport, ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.AllCustomFieldLabels.LogErrorText"), ex.Message);
			}
		}

		private void SetAPDefaultsCustomFieldLabels(SettingsDataSet.CustomFieldLabelsRow row)
		{
			APDefaults apDefaults = APDefaults.Instance;
			apDefaults.SkipPropertyLevelValidation = true;
			int indxForEmp = 1, idxForQBRow = 1;
			// Both counters advance together, so indxForEmp passes 5 first and the 15 bound never
			// ends the loop; only VendorCustomLabel1 to 5 are read.
			for (; indxForEmp<= 5 && idxForQBRow <= 15; ++indxForEmp, ++idxForQBRow)
			{
				string labelFromQBRow = (string)row["VendorCustomLabel" + idxForQBRow];
				// An empty label leaves the slot's label and Enabled flag as they were, so a slot
				// is never switched off here.
				if (labelFromQBRow != string.Empty)
				{
					try
					{
						apDefaults.CustomFields[indxForEmp - 1].Label = StringUtilities.Head(labelFromQBRow.Trim(), PAW_LENGTH_CUSTOM_FIELD_LABEL).Trim();
						apDefaults.CustomFields[indxForEmp - 1].Enabled = true;
						m_vendCustomFldsIdx[indxForEmp - 1] = idxForQBRow - 1;
					}
					catch (Exception ex)
					{
						// A failure is logged at debug level and the loop goes on, so the other
						// slots are still filled.
						QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.QuickBooksImport,
							                                             ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.VendorCustomFieldLabels.LogErrorText"),
							                                             labelFromQBRow, ex.Message);
					}
				}
			}


			// Truncation runs before validation is switched back on, so Save sees strings that
			// already fit their limits.
			if (apDefaults.IsModified)
			{
				ZenvatoEntityAdapter.TruncateStringProperties(apDefaults);
				apDefaults.SkipPropertyLevelValidation = false;
				apDefaults.Save();
			}
		}

		private void SetARDefaultsCustomFieldLabels(SettingsDataSet.CustomFieldLabelsRow row)
		{
			ARDefaults arDefaults = ARDefaults.Instance;
			arDefaults.SkipPropertyLevelValidation = true;
			// Customer labels also fill the job defaults, in the same slot numbers.
			JobDefaults jobDefaults = JobDefaults.Instance;
			jobDefaults.SkipPropertyLevelValidation = true;
			int indxForEmp = 1, idxForQBRow = 1;
			for (; indxForEmp <= 5 && idxForQBRow <= 15; ++indxForEmp, ++idxForQBRow)
			{
				string labelFromQBRow = (string)row["CustomerCustomLabel" + idxForQBRow];
				if (labelFromQBRow != string.Empty)
				{
					try
					{
						arDefaults.CustomFields[indxForEmp - 1].Label = StringUtilities.Head(labelFromQBRow.Trim(), PAW_LENGTH_CUSTOM_FIELD_LABEL).Trim();
						arDefaults.CustomFields[indxForEmp - 1].Enabled = true;
						m_custCustomFldsIdx[indxForEmp - 1] = idxForQBRow - 1;
						// If this job assignment throws, the AR slot set just above keeps its
						// label while the job slot does not get it.
						jobDefaults.CustomFields[indxForEmp - 1].Label = StringUtilities.Head(labelFromQBRow.Trim(), PAW_LENGTH_CUSTOM_FIELD_LABEL).Trim();
						jobDefaults.CustomFields[indxForEmp - 1].Enabled = true;
						m_jobsCustomFldsIdx[indxForEmp - 1] = idxForQBRow - 1;																													
					}
					catch (Exception ex)
					{
						QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.QuickBooksImport,
							                                             ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.CustomerCustomFieldLabels.LogErrorText"),
							                                             labelFromQBRow, ex.Message);
					}
				}
			}


			if (arDefaults.IsModified)
			{
				ZenvatoEntityAdapter.TruncateStringProperties(arDefaults);
				arDefaults.SkipPropertyLevelValidation = false;
				arDefaults.Save();
			}

            // Job defaults are checked and saved on their own, so they can be saved even when AR
            // defaults are not.
            if (jobDefaults.IsModified)
            {
                ZenvatoEntityAdapter.TruncateStringProperties(jobDefaults);
                jobDefaults.SkipPropertyLevelValidation = false;
                jobDefaults.Save();
            }
		}

		private void SetPRDefaultsCustomFieldLabels(SettingsDataSet.CustomFieldLabelsRow row)
		{
			PRDefaults prDefaults = PRDefaults.Instance;
			prDefaults.SkipPropertyLevelValidation = true;
			int indxForEmp = 1, idxForQBRow = 1;
			for (; indxForEmp <= 5 && idxForQBRow <= 15; ++indxForEmp, ++idxForQBRow)
			{
				string labelFromQBRow = (string)row["EmployeeCustomLabel" + idxForQBRow];
				if (labelFromQBRow != string.Empty)
				{
					try
					{
						prDefaults.CustomFields[indxForEmp - 1].Label = StringUtilities.Head(labelFromQBRow.Trim(), PAW_LENGTH_CUSTOM_FIELD_LABEL).Trim();
						prDefaults.CustomFields[indxForEmp - 1].Enabled = true;
						m_empCustomFldsIdx[indxForEmp-1] = idxForQBRow-1;
					}
					catch (Exception ex)
					{
						// Employee label failures go through ExceptionFormat, while the other
						// three kinds log at debug level.
						QuickBooksConversionLogFile.Instance.ExceptionFormat(LogFile.LogCategory.QuickBooksImport,
							                                                 ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.EmployeeCustomFieldLabels.LogErrorText"),
							                                                 labelFromQBRow, ex.Message);
					}
				}
			}
			if (prDefaults.IsModified)
			{
				ZenvatoEntityAdapter.TruncateStringProperties(prDefaults);
				prDefaults.SkipPropertyLevelValidation = false;
				prDefaults.Save();
			}
		}

		private void SetInvtDefaultsCustomFieldLabels(SettingsDataSet.CustomFieldLabelsRow row)
		{
			InvDefaults invDefaults = InvDefaults.Instance;
			invDefaults.SkipPropertyLevelValidation = true;
			int indxForEmp = 1, idxForQBRow = 1;
			// ItemCustomLabel1 to 5 are read, and label N fills item slot N.
			for (; indxForEmp <= 5 && idxForQBRow <= 15; ++indxForEmp, ++idxForQBRow)
			{
				// As with the other kinds, the label is read with a string cast on the row's
				// indexer.
				string labelFromQBRow = (string)row["ItemCustomLabel" + idxForQBRow];
				if (labelFromQBRow != string.Empty)
				{
					try
					{
						invDefaults.CustomFields[indxForEmp - 1].Label = StringUtilities.Head(labelFromQBRow.Trim(), PAW_LENGTH_CUSTOM_FIELD_LABEL).Trim();
						invDefaults.CustomFields[indxForEmp - 1].Enabled = true;
						m_itemCustomFldsIdx[indxForEmp - 1] = idxForQBRow - 1;
					}
					catch (Exception ex)
					{
						QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.QuickBooksImport,
							                                             ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomFieldLabels.InventoryCustomFieldLabels.LogErrorText"), labelFromQBRow, ex.Message);
					}
				}
			}

			// Nothing is saved when no item label was set, so an all-empty row leaves inventory
			// defaults untouched.
			if (invDefaults.IsModified)
			{
				ZenvatoEntityAdapter.TruncateStringProperties(invDefaults);
				invDefaults.SkipPropertyLevelValidation = false;
				invDefaults.Save();
			}
		}
    }
}
