/*
 * Adapts the payroll wizard to a desktop accounting company folder through the IAppAdapter calls
 * the wizard makes. A company is chosen from a list built out of per-user registry open-history
 * entries, or picked with a folder dialog. Calls such as Login, GetFieldList and GetSummaryHTML
 * then read m_SelectedCompany, so the company must be set first. The two field pages share the
 * FFCRALeaveType numbering: each lazily loads and caches its pay-level table, and the grid rows
 * the user picks come back through SetSelectedFields. Those rows feed the summary HTML, the leave
 * totals and, once UserFinishedWizard has run and special pay is on, the lists of hourly and
 * salary pay type IDs.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Covid19PayrollWizard.Wizard;

namespace Covid19PayrollWizard.Sage50Adapter
{
    public class Sage50Adapter : IAppAdapter
    {
        /// <summary>
        /// Registry version keys scanned by GetCompanyList; with the 16 flavors and 20 slots per
        /// flavor, that is 3 * 16 * 20 = 960 registry reads per call.
        /// </summary>
        private static string[] m_astrSupportedVersions = new string[] { "27", "28", "29" };
        private static string[] m_astrSupportedFlavors = new string[] { "PFA", "PAW", "PCW", "PCWE", "PCWS", "PPA", "PPAN", "PPAM", "PPAD", "PPAC", "PPAA", "PPAAT", "PTACT", "PTX", "PTXT", "PTXA" };

        /// <summary>
        /// Page index used by the field-selection pages: 0 is sick leave and 1 is family leave,
        /// while NUM_TYPES (2) is the page count rather than a page.
        /// </summary>
        private enum FFCRALeaveType
        {
            SICK_LEAVE = 0,
            FAMILY_LEAVE,
            NUM_TYPES
        }

		/// <summary>
		/// These are static, so every constructed adapter re-converts the resource images and
		/// overwrites the same shared arrays.
		/// </summary>
		private static byte[] m_imgSageDriveActive;
		private static byte[] m_imgSageDrivePaused;

		/// <summary>
		/// Null until a company is selected or browsed to; Login, GetFieldList, GetSummaryHTML and
		/// the totals dereference it, so one of those two steps must come first.
		/// </summary>
		private Company m_SelectedCompany;

		private bool m_bEmbedded;
		private bool m_bUserFinishedWizard;

		/// <summary>
		/// Per-company caches filled by GetFieldList and cleared by SetSelectedCompany when the
		/// company path changes.
		/// </summary>
		private DataTable m_dtSickPayTypes;
		private DataTable m_dtFMLAPayTypes;
		/// <summary>
		/// The grid rows the user picked on each page; their Object cells hold Company.PayType
		/// values that the summary, the totals and the ID lists read back.
		/// </summary>
		private DataGridViewSelectedRowCollection m_dgvsrcSickPayTypes;
		private DataGridViewSelectedRowCollection m_dgvsrcFMLAPayTypes;
		/// <summary>
		/// Gates the summary lists, both totals and the ID lists: while it is false they report
		/// nothing selected and 0.
		/// </summary>
		private bool m_bFFCRAPageSpecialPay;
		private DateTime m_dtStartDate;
		private DateTime m_dtEndDate;

		public Sage50Adapter()
		{
			System.Drawing.ImageConverter ic = new System.Drawing.ImageConverter();

			m_imgSageDriveActive = (byte[])ic.ConvertTo(Properties.Resources.SageDriveActive, typeof(byte[]));
			m_imgSageDrivePaused = (byte[])ic.ConvertTo(Properties.Resources.SageDrivePaused, typeof(byte[]));
		}

		public bool IsEmbeddedInProduct()
		{
			return m_bEmbedded;
		}

		public void SetEmbeddedInProduct(bool bEmbedded)
		{
			m_bEmbedded = bEmbedded;
		}

		public string GetProductName()
		{
			return "50cloud";
		}


		public int GetNumSelectFieldsPages()
		{
			return (int)FFCRALeaveType.NUM_TYPES;
		}

		public string GetSelectCompanyGuidanceHTML()
		{
			return "Select a recently opened company from the list or click browse to open another existing company.";
		}

		public bool UserCanBrowseFileSystemForCompany()
		{
			return true;
		}

		private void ShowUnsupportedVersionMessage(string strCompanyFolder)
		{
			MessageBox.Show("Unable to open:\r\n\r\n" + strCompanyFolder + "\r\n\r\nIt does appear to be a valid Sage 50 company folder, but it is from a Sage 50 version that is not supported by this wizard.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void ShowUnableToOpenCompanyErrorMessage(string strCompanyFolder)
		{
			MessageBox.Show("Unable to open:\r\n\r\n" + strCompanyFolder + "\r\n\r\nIt does appear to be a valid Sage 50 company folder.  Please open the company in Sage 50 first, then try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void ShowInvalidCompanyErrorMessage(string strCompanyFolder)
		{
			MessageBox.Show(strCompanyFolder + " does not appear to be a valid Sage 50 company folder.  A valid Sage 50 company folder will contain the COMPANY.DAT file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns true only when a Company could be built from the chosen folder. An
        /// UnsupportedVersionException gets its own message; any other failure is split by whether
        /// company.dat exists, which tells a real but unopenable folder apart from one that isn't a
        /// company folder. Cancelling returns false with no message.
        /// </summary>
        public bool OnBrowseFileSystemForCompany(IWin32Window owner)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.ShowNewFolderButton = false;
			dlg.Description = "Please select a Sage 50 company folder.  A valid Sage 50 company folder will contain the COMPANY.DAT file.";

			if (dlg.ShowDialog(owner) == DialogResult.OK) {
				try
				{
					m_SelectedCompany = new Company(dlg.SelectedPath);
					return true;
				} 
				catch (UnsupportedVersionException)
				{
					ShowUnsupportedVersionMessage(dlg.SelectedPath);
					return false;
				}
				catch {
					if (File.Exists(Path.Combine(dlg.SelectedPath, "company.dat")))
					{
						ShowUnableToOpenCompanyErrorMessage(dlg.SelectedPath);
					}
					else
					{
						ShowInvalidCompanyErrorMessage(dlg.SelectedPath);
					}
					return false;
				}
			}

			return false;
		}

		public bool UserCanSpecifyDatabaseServer()
		{
			return false;
		}

		public bool OnBrowseDatabaseServer(IWin32Window owner)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads up to 20 CompanyN values under each version and flavor open-history key; missing
		/// keys or values come back null and are skipped. Paths are normalized with
		/// FileInfo.FullName before the duplicate check, so relative and .. forms of one folder
		/// collapse to one row, though the default string comparison keeps case differences
		/// distinct. A folder is marked as seen before Company is built, so one that throws is
		/// dropped silently and not tried again.
		/// </summary>
		public DataTable GetCompanyList()
		{
			// prevent any dupes (keep track of open history entries we've already used)
			HashSet<string> setCompanies = new HashSet<string>();

			DataTable dt = new DataTable();
			dt.Columns.Add("Object", typeof(Company));
			dt.Columns.Add("SageDrive", typeof(byte[]));
			dt.Columns.Add("Company Name", typeof(string));
			dt.Columns.Add("Product", typeof(string));
			dt.Columns.Add("Last Modified", typeof(DateTime));
			dt.Columns.Add("Directory", typeof(string));
			foreach (string strVersion in m_astrSupportedVersions)
			{
				for (int nFlavor = 0; nFlavor < m_astrSupportedFlavors.Length; nFlavor++)
				{
					for (int n = 0; n < 20; n++)
					{
						string strCompanyFolder = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\Zenvato\\Version\\" + strVersion + "\\Open History\\" + m_astrSupportedFlavors[nFlavor], "Company" + n.ToString(), null);

						if (!string.IsNullOrEmpty(strCompanyFolder))
						{
							// normalize the directory
							strCompanyFolder = new FileInfo(strCompanyFolder).FullName;

							// skip dupes
							if (!setCompanies.Contains(strCompanyFolder))
							{
								setCompanies.Add(strCompanyFolder);

								try
								{
									// create a company object
									Company c = new Company(strCompanyFolder);
									byte[] img = null;

									// The icon column stays null for any status other than Shared
									// or Paused.
									if (c.SageDriveStatusIcon == Company.SageDriveStatus.Shared)
									{
										img = m_imgSageDriveActive;
									}
									else if (c.SageDriveStatusIcon == Company.SageDriveStatus.Paused)
									{
										img = m_imgSageDrivePaused;
									}

									// add it to our list
									dt.Rows.Add(new object[] { c, img, c.CompanyName, c.ProductName, c.LastModified, c.CompanyPath });
								}
								catch
								{
								}
							}
						}
					}
				}
			}
			// Only DefaultView is sorted, newest first; dt.Rows keeps registry scan order, so
			// consumers must bind to the view to see the sort.
			dt.DefaultView.Sort = "[Last Modified] DESC";
			return dt;
		}

		/// <summary>
		/// Reselecting a company with the same CompanyPath keeps the loaded field tables and the
		/// user's row selections. Only a different path replaces the company and clears those
		/// caches, so the next GetFieldList reloads.
		/// </summary>
		public void SetSelectedCompany(object obj)
		{
			Company selected = (Company)obj;

			// are we changing companies?
			if (m_SelectedCompany == null || m_SelectedCompany.CompanyPath != selected.CompanyPath)
			{
				m_SelectedCompany = (Company)obj;

				// kill any field list cache
				m_dtSickPayTypes = null;
				m_dtFMLAPayTypes = null;

				// kill any dgv cache
				m_dgvsrcSickPayTypes = null;
				m_dgvsrcFMLAPayTypes = null;
			}
		}

		public bool SelectedCompanyHasSecurity()
		{
			return m_SelectedCompany.HasSecurity;
		}

		public bool Login(string strUser, string strPassword)
		{
			return m_SelectedCompany.Login(strUser, strPassword);
		}

		public bool HasFFCRAPageSpecialPay()
		{
			return m_bFFCRAPageSpecialPay;
		}

		public void SetFFCRAPageSpecialPay(bool bFFCRAPageSpecialPay)
		{
			m_bFFCRAPageSpecialPay = bFFCRAPageSpecialPay;
		}

		public void SetDateRange(DateTime dtStartDate, DateTime dtEndDate)
		{
			m_dtStartDate = dtStartDate;
			m_dtEndDate = dtEndDate;
		}

		/// <summary>
		/// Any page number outside the two FFCRALeaveType values gets an empty string.
		/// </summary>
		public string GetSelectFieldsGuidanceHTML(int nPage)
		{
			string s;
			switch ((FFCRALeaveType)nPage)
			{
				case FFCRALeaveType.SICK_LEAVE:
					s = "Paid Sick Leave<div style=\"margin: 20px 40px\">Select all qualified <b>Sick Leave</b> Wage Pay Level fields</div>";
					break;
				case FFCRALeaveType.FAMILY_LEAVE:
					s = "Paid Family Leave<div style =\"margin: 20px 40px\">Select all qualified <b>Family Leave</b> Wage Pay Level fields</div>";
					break;
				default:
					s = "";
					break;
			}
			return s;
		}

		/// <summary>
		/// Both pages load the same pay-level fields but keep separate DataTable instances, so each
		/// grid binds to its own table. Out-of-range pages get a new empty table that isn't cached.
		/// </summary>
		public DataTable GetFieldList(int nPage)
		{
			DataTable dt;
			switch ((FFCRALeaveType)nPage)
			{
				case FFCRALeaveType.SICK_LEAVE:
					if (m_dtSickPayTypes == null)
					{
						m_dtSickPayTypes = m_SelectedCompany.LoadPayLevelFields();
					}
					dt = m_dtSickPayTypes;
					break;
				case FFCRALeaveType.FAMILY_LEAVE:
					if (m_dtFMLAPayTypes == null)
					{
						m_dtFMLAPayTypes = m_SelectedCompany.LoadPayLevelFields();
					}
					dt = m_dtFMLAPayTypes;
					break;
				default:
					dt = new DataTable();
					break;
			}
			return dt;
		}

		/// <summary>
		/// Keeps the collection reference the grid passed in; page numbers other than the two leave
		/// types are ignored.
		/// </summary>
		public void SetSelectedFields(int nPage, DataGridViewSelectedRowCollection rows)
		{
			switch ((FFCRALeaveType)nPage)
			{
				case FFCRALeaveType.SICK_LEAVE:
					m_dgvsrcSickPayTypes = rows;
					break;
				case FFCRALeaveType.FAMILY_LEAVE:
					m_dgvsrcFMLAPayTypes = rows;
					break;
			}
		}

		/// <summary>
		/// Returns boxed IDs of the sick-leave rows whose type is HOURLY_PAY_TYPE, and an empty
		/// list until UserFinishedWizard has run, special pay is on and rows were set. The three
		/// methods below use the same gate and differ only in which selection and pay type they
		/// filter.
		/// </summary>
		public ArrayList GetSelectedHourlySickFields()
		{
			ArrayList arPayTypeIDs = new ArrayList();

			if (m_bUserFinishedWizard && m_bFFCRAPageSpecialPay && m_dgvsrcSickPayTypes != null)
			{
				foreach (DataGridViewRow dgvr in m_dgvsrcSickPayTypes)
				{
					Company.PayType pay_type = (Company.PayType)dgvr.Cells["Object"].Value;
					if (pay_type.m_ePayType == Company.PayType.HourlySalary.HOURLY_PAY_TYPE)
					{
						arPayTypeIDs.Add(pay_type.m_nPayTypeID);
					}
				}
			}

			return arPayTypeIDs;
		}
		public ArrayList GetSelectedSalarySickFields()
		{
			ArrayList arPayTypeIDs = new ArrayList();

			if (m_bUserFinishedWizard && m_bFFCRAPageSpecialPay && m_dgvsrcSickPayTypes != null)
			{
				foreach (DataGridViewRow dgvr in m_dgvsrcSickPayTypes)
				{
					Company.PayType pay_type = (Company.PayType)dgvr.Cells["Object"].Value;
					if (pay_type.m_ePayType == Company.PayType.HourlySalary.SALARY_PAY_TYPE)
					{
						arPayTypeIDs.Add(pay_type.m_nPayTypeID);
					}
				}
			}

			return arPayTypeIDs;
		}
		public ArrayList GetSelectedHourlyFMLAFields()
		{
			ArrayList arPayTypeIDs = new ArrayList();

			if (m_bUserFinishedWizard && m_bFFCRAPageSpecialPay && m_dgvsrcFMLAPayTypes != null)
			{
				foreach (DataGridViewRow dgvr in m_dgvsrcFMLAPayTypes)
				{
					Company.PayType pay_type = (Company.PayType)dgvr.Cells["Object"].Value;
					if (pay_type.m_ePayType == Company.PayType.HourlySalary.HOURLY_PAY_TYPE)
					{
						arPayTypeIDs.Add(pay_type.m_nPayTypeID);
					}
				}
			}

			return arPayTypeIDs;
		}
		public ArrayList GetSelectedSalaryFMLAFields()
		{
			ArrayList arPayTypeIDs = new ArrayList();

			if (m_bUserFinishedWizard && m_bFFCRAPageSpecialPay && m_dgvsrcFMLAPayTypes != null)
			{
				foreach (DataGridViewRow dgvr in m_dgvsrcFMLAPayTypes)
				{
					Company.PayType pay_type = (Company.PayType)dgvr.Cells["Object"].Value;
					if (pay_type.m_ePayType == Company.PayType.HourlySalary.SALARY_PAY_TYPE)
					{
						arPayTypeIDs.Add(pay_type.m_nPayTypeID);
					}
				}
			}

			return arPayTypeIDs;
		}


		/// <summary>
		/// Keys the chosen pay types by grid row index in a SortedList, so descriptions print in
		/// grid order whatever order the selection collection holds them in. A missing or empty
		/// selection, or special pay turned off, yields the no-employees sentence instead.
		/// </summary>
		protected string GenerateSelectedPayFieldHTML(DataGridViewSelectedRowCollection dgvsrc, string strType)
		{
			string s = "<div style=\"padding:10px 0px;\">";

			if (!m_bFFCRAPageSpecialPay || dgvsrc == null || dgvsrc.Count == 0)
			{
				// nobody
				s += "No employees were paid any Qualified <b>" + strType + "</b>.";
			}
			else
			{
				s += "The following Wage/Pay Level Type Fields were used to pay employees for <b>" + strType + "</b>:";
				s += "<div style=\"text-align:center;padding:10px 0px;\">";

				SortedList<int, Company.PayType> l = new SortedList<int,Company.PayType>();
				foreach (DataGridViewRow dgvr in dgvsrc)
				{
					l.Add(dgvr.Index, (Company.PayType)dgvr.Cells["Object"].Value);
				}

				foreach (Company.PayType pt in l.Values)
				{
					s += pt.m_strDescription + "<br>";
				}

				s += "</div>";
			}

			s += "</div>";

			return s;
		}

		/// <summary>
		/// Puts sick leave in the left cell and expanded family leave in the right, each built by
		/// GenerateSelectedPayFieldHTML.
		/// </summary>
		public string GetSummaryHTML()
		{
			string s = "<div style=\"font-size:14pt;text-align:center;padding:10px;\"><b>" + m_SelectedCompany.CompanyName + "</b></div>" +
				"<div>Please review your selections to ensure that all appropriate Wage/Pay Level types were selected for the appropriate Qualified Wage groups due to the Public Health Emergency related to the Coronavirus Pandemic.</div>" +
				"<div style=\"padding:10px 0px;\"><table style=\"border-collapse:collapse;\"><tr>" +
				"<td style=\"vertical-align:top;width:50%;padding-right:20px;border-top:1px solid #999B95;border-right:1px solid #999B95;\">" +
				GenerateSelectedPayFieldHTML(m_dgvsrcSickPayTypes, "Sick Leave") + "</td>" +
				"<td style=\"vertical-align:top;width:50%;padding-left:20px;border-top:1px solid #999B95;border-left:1px solid #999B95;\">" +
				GenerateSelectedPayFieldHTML(m_dgvsrcFMLAPayTypes, "Expanded Family and Medical Leave") + "</td></tr></table></div>";

			return s;
		}

		/// <summary>
		/// Uses the range from SetDateRange; if that was never called, both dates are
		/// DateTime.MinValue. Returns 0 without touching the company when special pay is off.
		/// </summary>
		public decimal GetSickLeaveTotal()
		{
			if (m_bFFCRAPageSpecialPay)
			{
				return m_SelectedCompany.Calculate941Box(m_dtStartDate, m_dtEndDate, m_dgvsrcSickPayTypes, 0);
			}
			return 0.0M;
		}

		public decimal GetFMLATotal()
		{
			if (m_bFFCRAPageSpecialPay)
			{
				return m_SelectedCompany.Calculate941Box(m_dtStartDate, m_dtEndDate, m_dgvsrcFMLAPayTypes, 0);
			}
			return 0.0M;
		}

		/// <summary>
		/// Until this runs, the four GetSelected...Fields methods return empty lists.
		/// </summary>
		public void UserFinishedWizard()
		{
			// some adapters might want to save the entire final state somewhere here
			m_bUserFinishedWizard = true;
		}
	}

	/// <summary>
	/// Carries the company's version number so OnBrowseFileSystemForCompany can show the
	/// unsupported-version message instead of the generic ones.
	/// </summary>
	class UnsupportedVersionException : Exception
	{
		public int Version { get; private set; }

		public UnsupportedVersionException(int nVersion)
		{
			Version = nVersion;
		}
	}
}
