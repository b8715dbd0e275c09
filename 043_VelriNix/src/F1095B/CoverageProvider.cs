/*
 * Collects the coverage providers named in a company's employee records and matches employees back
 * to them. GetUniqueCoverageProviders reads each employee's "Ocp…" fields and returns one provider
 * per distinct non-empty EIN, with its fields held as WPF dependency properties. A provider's id
 * is built from its EIN and company name by makeOcpId. GetCoverageProvider builds the same id from
 * an employee's own fields and compares it with each provider's id. Clone copies every field,
 * InternalId included, from another provider onto this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix.F1095B
{
	public class CoverageProvider : DependencyObject
	{
		#region Properties
		/// <summary>
		/// Each registered property defaults to an empty string, so a field that is never set reads
		/// back as "" rather than null.
		/// </summary>
		public static readonly DependencyProperty EinProperty = 
			DependencyProperty.Register("Ein", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty CompanyNameProperty = 
			DependencyProperty.Register("CompanyName", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty AdditionalCompanyNameProperty = 
			DependencyProperty.Register("AdditionalCompanyName", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty Address1Property = 
			DependencyProperty.Register("Address1", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty Address2Property = 
			DependencyProperty.Register("Address2", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty CityProperty = 
			DependencyProperty.Register("City", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty StateProperty = 
			DependencyProperty.Register("State", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty ZipCodeProperty = 
			DependencyProperty.Register("ZipCode", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty ForeignStateProperty = 
			DependencyProperty.Register("ForeignState", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty ForeignZipProperty = 
			DependencyProperty.Register("ForeignZip", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty CountryCodeProperty = 
			DependencyProperty.Register("CountryCode", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty ContactPhoneProperty = 
			DependencyProperty.Register("ContactPhone", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));
		public static readonly DependencyProperty ContactPhoneExtProperty = 
			DependencyProperty.Register("ContactPhoneExt", typeof(string), typeof(CoverageProvider), new PropertyMetadata(""));

		public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }
		public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }
		public string AdditionalCompanyName { get { return (string)GetValue(AdditionalCompanyNameProperty); } set { SetValue(AdditionalCompanyNameProperty, value); } }
		public string Address1 { get { return (string)GetValue(Address1Property); } set { SetValue(Address1Property, value); } }
		public string Address2 { get { return (string)GetValue(Address2Property); } set { SetValue(Address2Property, value); } }
		public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }
		public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }
		public string ZipCode { get { return (string)GetValue(ZipCodeProperty); } set { SetValue(ZipCodeProperty, value); } }
		public string ForeignState { get { return (string)GetValue(ForeignStateProperty); } set { SetValue(ForeignStateProperty, value); } }
		public string ForeignZip { get { return (string)GetValue(ForeignZipProperty); } set { SetValue(ForeignZipProperty, value); } }
		public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }
		public string ContactPhone { get { return (string)GetValue(ContactPhoneProperty); } set { SetValue(ContactPhoneProperty, value); } }
		public string ContactPhoneExt { get { return (string)GetValue(ContactPhoneExtProperty); } set { SetValue(ContactPhoneExtProperty, value); } }

		public List<EntityValidationError> PropertyValidationErrors { get; set; }
		#endregion
		#region static methods
		/// <summary>
		/// Providers come out in the order their EIN first appears among the employees. When an EIN
		/// repeats, each later employee overwrites the name, address and contact fields, so the
		/// last employee with that EIN decides them; the EIN itself stays as first read.
		/// </summary>
		public static List<CoverageProvider> GetUniqueCoverageProviders(Company company)
		{
			var results = new List<CoverageProvider>();
			foreach (var employee in company.Employees)
			{
				// get all unique carriers
				var ein = employee.Get<string>("OcpEin", true);
				// Only an exactly empty EIN is skipped, so such employees never produce a provider
				// here.
				if (ein == "")
					continue;
				
				// The list holds at most one provider per EIN, because a new one is added only
				// when no match is found, so SingleOrDefault sees zero or one match.
				var provider = results.Where(p => p.Ein == ein).SingleOrDefault();
				if (provider == null)
				{
					provider = new CoverageProvider()
					{
						Ein = ein,
						CompanyName = employee.Get<string>("OcpCompanyName", true),
						AdditionalCompanyName = employee.Get<string>("OcpAdditionalCompanyName", true),
						Address1 = employee.Get<string>("OcpAddress1", true),
						Address2 = employee.Get<string>("OcpAddress2", true),
						City = employee.Get<string>("OcpCity", true),
						State = employee.Get<string>("OcpState", true),
						ZipCode = employee.Get<string>("OcpZipCode", true),
						ForeignState = employee.Get<string>("OcpForeignState", true),
						ForeignZip = employee.Get<string>("OcpForeignZip", true),
						CountryCode = employee.Get<string>("OcpCountryCode", true),
						ContactPhone = employee.Get<string>("OcpContactPhone", true),
						ContactPhoneExt = employee.Get<string>("OcpContactPhoneExt", true)
					};
					results.Add(provider);
				}
				else
				{
					// Fields are overwritten even with empty values. For example, if employee A
					// (EIN X, City "Springfield") is followed by employee B (EIN X, empty city),
					// the provider ends with City "".
					provider.CompanyName = employee.Get<string>("OcpCompanyName", true);
					provider.AdditionalCompanyName = employee.Get<string>("OcpAdditionalCompanyName", true);
					provider.Address1 = employee.Get<string>("OcpAddress1", true);
					provider.Address2 = employee.Get<string>("OcpAddress2", true);
					provider.City = employee.Get<string>("OcpCity", true);
					provider.State = employee.Get<string>("OcpState", true);
					provider.ZipCode = employee.Get<string>("OcpZipCode", true);
					provider.ForeignState = employee.Get<string>("OcpForeignState", true);
					provider.ForeignZip = employee.Get<string>("OcpForeignZip", true);
					provider.CountryCode = employee.Get<string>("OcpCountryCode", true);
					provider.ContactPhone = employee.Get<string>("OcpContactPhone", true);
					provider.ContactPhoneExt = employee.Get<string>("OcpContactPhoneExt", true);
				}
			}
			return results;
		}

		/// <summary>
		/// InternalId is a fresh GUID for each new instance and is separate from the EIN/name id,
		/// so two providers with identical fields still have different InternalIds.
		/// </summary>
		public string InternalId { get; set; }
		public CoverageProvider()
		{
			InternalId = Guid.NewGuid().ToString();
		}

		public string GetOcpId()
		{
			return makeOcpId(Ein, CompanyName);
		}

		/// <summary>
		/// With ein "11-1111111" and name "Name", the result is "11-1111111 - Name". With an empty
		/// name it is "11-1111111". With an empty EIN the company name is returned as it is, even
		/// if that is empty too.
		/// </summary>
		private static string makeOcpId(string ein, string companyName)
		{
			if (!string.IsNullOrEmpty(ein))
			{
				if (!string.IsNullOrEmpty(companyName))
				{
					return $"{ein} - {companyName}";
				}
				else
				{
					return ein;
				}
			}
			else
			{
				return companyName;
			}
		}

		/// <summary>
		/// Uses the same format as the instance GetOcpId, so an employee's id can be compared with
		/// a provider's id without building a provider.
		/// </summary>
		public static string GetOcpId(Employee employee)
		{
			return makeOcpId(employee.Get<string>("OcpEin", true), employee.Get<string>("OcpCompanyName", true));
		}

		/// <summary>
		/// The display text is the OCP id, so two providers with the same EIN and name print the
		/// same.
		/// </summary>
		public override string ToString()
		{
			return GetOcpId();
		}

		public static CoverageProvider GetCoverageProvider(List<CoverageProvider> coverageProviders, Employee employee)
		{
			// The employee's id is recomputed for each provider compared. The first provider whose
			// id is equal is returned, or null if none matches, in which case
			// AufImporter.SetupEmployee stores an empty OcpId.
			return coverageProviders.Where(cp => cp.GetOcpId() == CoverageProvider.GetOcpId(employee)).FirstOrDefault();
		}

		/// <summary>
		/// Overwrites this instance in place instead of returning a new one. Because InternalId is
		/// copied as well, this instance and the original then share the same InternalId.
		/// </summary>
		public void Clone(CoverageProvider original)
		{
			var newOcp = original;

			Ein = newOcp.Ein;
			CompanyName = newOcp.CompanyName;
			AdditionalCompanyName = newOcp.AdditionalCompanyName;
			Address1 = newOcp.Address1;
			Address2 = newOcp.Address2;
			City = newOcp.City;
			State = newOcp.State;
			ZipCode = newOcp.ZipCode;
			ForeignState = newOcp.ForeignState;
			ForeignZip = newOcp.ForeignZip;
			CountryCode = newOcp.CountryCode;
			ContactPhone = newOcp.ContactPhone;
			ContactPhoneExt = newOcp.ContactPhoneExt;

			InternalId = newOcp.InternalId;
		}
		#endregion
	}
}
