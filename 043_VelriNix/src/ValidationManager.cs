using System;
using System.Collections.Generic;
using System.Linq;
using VelriNix;
using System.Configuration;
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix
{
  public class ValidationManager
  {
    private Microsoft.ClearScript.V8.V8ScriptEngine m_engine;
    public static string MonikerFormName { get; set; }//static in order for override in test code
    public static int RunAsYear { get; set; } = 0;

    private static readonly string ERRORCODE_EMPLOYEE_DUPLICATESSN = "@72";
    private static readonly string ERRORCODE_COVEREDINDIVIDUAL_DUPLICATESSN = "@80";
    private static readonly string ERRORCODE_ALEMEMBER_DUPLICATEEIN = "@79";
    private static readonly string ERRORCODE_STATEALEMEMBERINFO_DUPLICATESTATECODE = "@9999";

    private static ValidationManager m_instance = null;
    /// <summary>
    /// This lazy singleton is not thread-safe. It is created on first use, so MonikerFormName and
    /// RunAsYear must be set before then, because the constructor loads scripts using them.
    /// </summary>
    public static ValidationManager Instance
    {
      get
      {
        if (m_instance == null)
        {
          m_instance = new ValidationManager();
        }
        return m_instance;
      }
    }



    #region construction

    public ValidationManager()
    {

      bool verboseLoggingOn = false;
      // VerboseLogging is optional. A missing or unparsable value leaves it off.
      if (ConfigurationManager.AppSettings.Keys.OfType<string>().Contains("VerboseLogging", StringComparer.InvariantCulture))
      {
        bool boolVal = false;
        if (bool.TryParse(ConfigurationManager.AppSettings["VerboseLogging"], out boolVal))
          verboseLoggingOn = boolVal;
      }

      try
      {
        // The engine is created with debugging enabled, listening on port 9222.
        m_engine = V8RuntimeEx.Value.CreateScriptEngine(Microsoft.ClearScript.V8.V8ScriptEngineFlags.EnableDebugging
                                                      , 9222);
      }
      catch(Exception ex)
      {
        Logger.Error("Failed to create V8 runtime script engine: {0}", ex, false, ex.ToString());
        throw;
      }

      // Exposes a global "$" function for scripts to log values. null and undefined are logged as
      // separate cases, not passed to ToString.
      m_engine.AddHostObject("$", new Action<object>((o) => 
      {
        if (o == null)
        {
          Logger.Log("Observe parameter is null");
          return;
        }

        if (o.GetType() == typeof(Microsoft.ClearScript.Undefined))
        {
          Logger.Log("Observe parameter is undefined");
          return;
        }

        Logger.Log("Observe:  {0}", o.ToString());
      }));

      // commonfunctions comes first, so the per-entity scripts can use its definitions when the
      // combined source is evaluated. The "\r\n" separators keep one file's last line from joining
      // the next file's first line.
      string source = ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "commonfunctions"))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateCoverageProviderData", MonikerFormName, RunAsYear))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateCompanyData", MonikerFormName, RunAsYear))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateAleMemberData", MonikerFormName, RunAsYear))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateStateAleMemberInfoData", MonikerFormName, RunAsYear))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateEmployeeData", MonikerFormName, RunAsYear))
                         + "\r\n" + ResourceLoader.ReadToString(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "ValidateCoveredIndividualData", MonikerFormName, RunAsYear))
                         + "\r\n";

      Logger.Log("Reading validation files (via V8 runtime script engine compiler)...");
      if(verboseLoggingOn)
      {

        Logger.Log("Following file section contains: {0} + {1} + {2} + {3} + {4} + {5} + {6}", "commonfunctions"
                                                                                             , "ValidateCoverageProviderData"
                                                                                             , "ValidateCompanyData"
                                                                                             , "ValidateAleMemberData"
                                                                                             , "ValidateStateAleMemberInfoData"
                                                                                             , "ValidateEmployeeData"
                                                                                             , "ValidateCoveredIndividualData");
        Logger.Log("-----------------------------------------------------------------------------");
        Logger.Log(source);
        Logger.Log("-----------------------------------------------------------------------------");
        Logger.Log("Passing text above to V8 runtime script engine for compilation...");
      }
      var script = m_engine.Compile(source);
      Logger.Log("Evaluating script...");
      // Evaluating defines the validator objects that runValidation later finds by name.
      m_engine.Evaluate(script);
    }

    #endregion construction

    #region company validation

    /// <summary>
    /// Validates this <see cref="Company"/> object, which includes all
    /// properties directly owned by this company and/or PC.
    /// </summary>
    /// <param name="company">The company to validate</param>
    public void ValidateCompanyData(Company company)
    {

      if (company.GetType().GetMethod("GetAllMonthValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) == null)
      {
        runEntityValidation("ValidateCompanyData", company, company, null);
      }
      else
      {
        var sourceIn = ((dynamic)company).GetAllMonthValues();
        runEntityValidation("ValidateCompanyData", company, company, sourceIn);
      }

      // Done after validation so a corrected member promotes an unset company status, and an
      // existing company status is never overwritten.
      if (company.AleMembers.Any(m => m.AcdStatus != AcdStatus.None) && company.AcdStatus == AcdStatus.None)
      {
        company.AcdStatus = AcdStatus.Corrected;  //If any underling AleMembers are UPSERTed, then the Company must be as well
      }
    }

    #endregion company validation

    #region AleMember validation

    public void ValidateAleMemberData(Company company, AleMember aleMember)
    {
      validateAleMemberData(company, aleMember, false);
    }

    private void validateAleMemberData(Company company, AleMember aleMember, bool handleDupeChecking)
    {
      IList<AleMember> aleMembersToValidate = null;

      // When a duplicate-EIN error exists anywhere, every member is revalidated. This is because
      // changing one EIN can clear or create a duplicate on members whose EIN no longer matches.
      if (handleDupeChecking && company.AleMembers.Any(ale => ale.PropertyValidationErrors.Any(e => e.PropertyName == "Ein" && e.ErrorCode == ERRORCODE_ALEMEMBER_DUPLICATEEIN)))
      {
        //If there were AleMembers with an Ein of that which we are currently changing, and we've been asked to handle dupe checking, 
        //then we need to propagate dupe errors for all affected ales
        aleMembersToValidate = company.AleMembers.Where(ale => ale.EntityId != aleMember.EntityId).ToList();//We add aleMember afterwards to keep the focal dupe check first in the stack
      }
      else
      {
        aleMembersToValidate = (from e in company.AleMembers
                                where e.Get<string>("Ein",true).Replace("-", "") == aleMember.Get<string>("Ein",true).Replace("-", "")
                                select e).ToList();
      }

      // The focal entity is always validated, even when its own value no longer matches the
      // filter.
      if (!aleMembersToValidate.Contains(aleMember))
        aleMembersToValidate.Add(aleMember);


      foreach (var ale in aleMembersToValidate)
      {
        runEntityValidation("ValidateAleMemberData", ale, company, ale);
      }
    }

    #endregion AleMember validation

    #region StateAleMemberInfo validation

    public void ValidateStateAleMemberInfoData(Company company, StateAleMemberInfo stateAleMemberInfo)
    { 
      validateStateAleMemberInfoData(company, stateAleMemberInfo, false);
    }
    
    private void validateStateAleMemberInfoData(Company company, StateAleMemberInfo stateAleMemberInfo, bool handleDupeChecking)
    {
      IList<StateAleMemberInfo> entitiesToValidate = null;
      // A null info is allowed and means there is nothing to validate.
      if (stateAleMemberInfo == null) { return; }//Qualifying offers does not require StateAleMemberInfo

      if (handleDupeChecking && company.StateAleMemberInfos.Any(sami => sami.PropertyValidationErrors.Any(e => e.PropertyName == "StateCode" && e.ErrorCode == ERRORCODE_STATEALEMEMBERINFO_DUPLICATESTATECODE)))
      {
        //If there were StateAleMemberInfos with a StateCode of that which we are currently changing, and we've been asked to handle dupe checking, 
        //then we need to propagate dupe errors for all affected state alemember infos
        entitiesToValidate = company.StateAleMemberInfos.Where(sami => sami.EntityId != stateAleMemberInfo.EntityId).ToList();//We add stateAleMemberInfo afterwards to keep the focal dupe check first in the stack
      }
      else
      {
        entitiesToValidate = (from e in company.StateAleMemberInfos
                              where e.Get<string>("StateCode",true) == stateAleMemberInfo.Get<string>("StateCode",true)
                             select e).ToList();
      }

      if (!entitiesToValidate.Contains(stateAleMemberInfo))
        entitiesToValidate.Add(stateAleMemberInfo);


      // GetAllMonthValues is looked up by reflection. Its result is passed as an extra script
      // argument only when the runtime type defines it.
      if (stateAleMemberInfo.GetType().GetMethod("GetAllMonthValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) == null)
      {
        foreach (var sami in entitiesToValidate)
        {
          runEntityValidation("ValidateStateAleMemberInfoData", sami, company, null, sami);
        }
      }
      else
      {
        var sourceIn = ((dynamic)stateAleMemberInfo).GetAllMonthValues();
        foreach (var sami in entitiesToValidate)
        {
          // Here sourceIn comes from the focal info but is sent for every info in the list,
          // followed by that info itself.
          runEntityValidation("ValidateStateAleMemberInfoData", sami, company, sourceIn, sami);
        }
      }

      //Merging in semantics where we enable/disable the DoStateReportingCombo element of AcaDataSource, depending
      //whether or not there are actually more than what originally existed in the XML file.
      //Note that logically this makes the most sense in the Validator rather than the POC2Form because it's the
      //Validator that's involved in UPSERTing StateAleMemberInfos.  This code would be duplicated should we ever start
      //having our UPSERT operations not go through the Validator
      bool removalFlag = company.StateAleMemberInfos.Count != company.OriginalStateAleMemberInfoStateCodes.Count ||
                         !company.OriginalStateAleMemberInfoStateCodes.SequenceEqual(company.StateAleMemberInfos.Select(s => s.Get<string>("StateCode",true)));

      if (removalFlag)
        company.Set("DoStateReportingCombo", ((bool?)company.Get("DoStateReportingCombo")) ?? false);
      else
        company.Set("DoStateReportingCombo", null);


      // A changed state list also marks the company corrected, even when no info has its own
      // status set.
      if (company.StateAleMemberInfos.Any(m => m.AcdStatus != AcdStatus.None) || removalFlag)
      {
        company.AcdStatus = AcdStatus.Corrected;  //If any underlying StateAleMemberInfos are UPSERTed, then the Company must be as well
      }
    }

    #endregion StateAleMemberInfo validation

    #region Employee validation

    public void ValidateEmployeeData(Company company, Employee employee)
    {

      IList<Employee> employeesToValidate = null;


      employeesToValidate = (from e in company.Employees
                             where e.Get<string>("Ssn",true)?.Replace("-", "") == employee.Get<string>("Ssn",true)?.Replace("-", "")
                             select e).ToList();

      if (!employeesToValidate.Contains(employee))
        employeesToValidate.Add(employee);


      foreach (var e in employeesToValidate)
      {
        //We won't even allow fussy default to kick in for deleted employees
        if (e.AcdStatus != AcdStatus.Deleted)
        {
          // The check is made on the company's type, but the month values come from the employee.
          // sourceIn is only fetched when Company defines GetAllMonthValues.
          if (company.GetType().GetMethod("GetAllMonthValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) == null)
          {
            runEntityValidation("ValidateEmployeeData", e, company, e, null);
          }
          else
          {
            var sourceIn = ((dynamic)e).GetAllMonthValues();
            runEntityValidation("ValidateEmployeeData", e, company, e, sourceIn);
          }
        }
      }
    }

    /// <summary>
    /// Validates only the given property. Errors are changed only through explicit "a"/"r" records
    /// from the script. The full employee list is passed so "ALL" records can reach every employee.
    /// </summary>
    public void ValidateSpecificEmployeeData(string property, Company company, Employee employee, bool onlyValidateSpecifiedEmployee = false)
    {

      var employeesToValidate = new List<Employee>();


      if (!onlyValidateSpecifiedEmployee)
      {
        // Unless limited to the given employee, all employees sharing its dash-insensitive SSN are
        // revalidated as well.
        employeesToValidate = (from e in company.Employees
                               where e.Get<string>("Ssn",true)?.Replace("-", "") == employee.Get<string>("Ssn",true)?.Replace("-", "")
                               select e).ToList();
      }

      if (!employeesToValidate.Contains(employee))
        employeesToValidate.Add(employee);


      foreach (var e in employeesToValidate)
      {
        //We won't even allow fussy default to kick in for deleted employees
        if (e.AcdStatus == AcdStatus.Deleted) continue;

        if (company.GetType().GetMethod("GetAllMonthValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) == null)
        {
          runEntityValidation("ValidateEmployeeData", property, e, company.Employees, company, e, null);
        }
        else
        {
          var sourceIn = ((dynamic)e).GetAllMonthValues();
          runEntityValidation("ValidateEmployeeData", property, e, company.Employees, company, e, sourceIn);
        }
      }
    }

    #endregion Employee validation

    #region CoveredIndividual validation

    public void ValidateCoveredIndividualData(Company company, Employee employee, CoveredIndividual coveredIndividual)
    {
      IList<CoveredIndividual> coveredIndividualsToValidate = null;

      // An existing duplicate-SSN error on any covered individual forces revalidation of all of
      // this employee's covered individuals, so stale duplicate errors can clear.
      if (employee.CoveredIndividuals.Any(ci => ci.PropertyValidationErrors.Any(e => e.PropertyName == "Ssn" && e.ErrorCode == ERRORCODE_COVEREDINDIVIDUAL_DUPLICATESSN)))
      {
        //If there were CoveredIndividuals with a duplicate Ssn, 
        //then we need to propagate dupe errors for all covered individuals of this employee
        coveredIndividualsToValidate = employee.CoveredIndividuals;
      }
      else
      {
        // Unlike the other validators, the given individual is not appended. It is always included
        // anyway, because its SSN matches its own.
        coveredIndividualsToValidate = employee.CoveredIndividuals.Where(ci => ci.Get<string>("Ssn",true)?.Replace("-", "") == coveredIndividual.Get<string>("Ssn",true)?.Replace("-", "")).ToList();
      }

      foreach (var ci in coveredIndividualsToValidate)
      {
        runEntityValidation("ValidateCoveredIndividualData", ci, company, employee, ci);
      }
    }

    #endregion CoveredIndividual validation

    #region mass validation

    public void ValidateAllAleMembers(Company company)
    {
      foreach (var ale in company.AleMembers)
      {
        validateAleMemberData(company, ale, false);
      }

      ValidateCompanyData(company);
    }

    public void ValidateAllStateAleMemberInfos(Company company)
    {
      foreach (var sami in company.StateAleMemberInfos)
      {
        validateStateAleMemberInfoData(company, sami, false);
      }
    }

    public void ValidateAllEmployees(Company company)
    {
      foreach (var employee in company.Employees)
      {
        // ValidateAllCoveredIndividuals already ends with ValidateEmployeeData.
        ValidateAllCoveredIndividuals(company, employee);//No need to validate employee here, as it already will be in the ValidateAllCoveredIndividuals call.
      }
    }

    public void ValidateAllCoveredIndividuals(Company company, Employee employee)
    {
      foreach (var ci in employee.CoveredIndividuals)
      {
        ValidateCoveredIndividualData(company, employee, ci);
      }

      ValidateEmployeeData(company, employee);
    }

    /// <summary>
    /// The summary errors are cleared first, so a full run rebuilds them. Property errors are
    /// replaced per entity by the full-mode cleanup.
    /// </summary>
    public void ValidateEntireDocument(Company company)
    {
      //wipe out all aggregated summary errors, and start fresh
      AggregatedSummaryValidationErrors.Instance.Clear();

      ValidateCompanyData(company);
      // Company data is validated twice, once directly and once at the end of
      // ValidateAllAleMembers, so the company status reflects the member statuses.
      ValidateAllAleMembers(company);
      ValidateAllEmployees(company);
      ValidateAllStateAleMemberInfos(company);
    }


    #endregion mass validation


    public string ValidateCoverageProviderData(object coverageProvider)
    {
      return runValidation("ValidateCoverageProviderData", false, new object[] { coverageProvider });
    }




    #region private internally-run methods

    private string runValidation(string validateMethod, bool validatingSpecificProperty, object[] args)
    {
      try
      {
        // The name resolves as a dotted path, for example "ValidateEmployeeData.RunSpecific",
        // walked one member at a time from the engine's global object.
        string validatorMethodName = validateMethod + ".Run" + (validatingSpecificProperty ? "Specific" : "");
        Logger.LogWithClassName("JsPluggableMethod", "Preparing to run JS function {0}({1})...", validatorMethodName, CommatizeObjectArray.Run(args));
        string[] splitParts = validatorMethodName.Split(".".ToCharArray());
        var scriptFunction = m_engine.Script[splitParts[0]];
        for (int i = 1; i < splitParts.Length; i++)
          scriptFunction = scriptFunction[splitParts[i]];

        Logger.LogWithClassName("JsPluggableMethod", "Calling engine method {0}...", validatorMethodName);
        // Dynamic invocation needs a fixed arity, so script calls are limited to 0–8 arguments.
        // More than that throws NotSupportedException.
        switch (args.Length)
        {
          case 0:
            // The result is converted to string by the dynamic return. The script functions must
            // return a string in the error format parsed in postProcessValidationErrors.
            return scriptFunction();
          case 1:
            return scriptFunction(args[0]);
          case 2:
            return scriptFunction(args[0], args[1]);
          case 3:
            return scriptFunction(args[0], args[1], args[2]);
          case 4:
            return scriptFunction(args[0], args[1], args[2], args[3]);
          case 5:
            return scriptFunction(args[0], args[1], args[2], args[3], args[4]);
          case 6:
            return scriptFunction(args[0], args[1], args[2], args[3], args[4], args[5]);
          case 7:
            return scriptFunction(args[0], args[1], args[2], args[3], args[4], args[5], args[6]);
          case 8:
            return scriptFunction(args[0], args[1], args[2], args[3], args[4], args[5], args[6], args[7]);
          default:
            throw new NotSupportedException(string.Format("Calling a script function with {0} arguments is not supported.", args.Length));
        }
      }
      catch (Microsoft.ClearScript.ScriptEngineException scriptException)
      {
        Logger.LogWithClassName("JsPluggableMethod", scriptException.ErrorDetails);
        throw;
      }
      catch (Exception ex)
      {
        Logger.LogWithClassName("JsPluggableMethod", ex.ToString());
        throw;
      }
    }

    // One method that takes the validatingEntity and the differentiator of a 0 or 1 (entitiesForAddToAll)
    private void runEntityValidation(string validateMethod, Entity validatingEntity, dynamic company, params object[] args)
    {
      _runEntityValidation(this, validateMethod, null, validatingEntity, null, company, args);
    }

    //The following method is if there is an entitiesForAddToAll, which is the differentiator of 1
    private void runEntityValidation(string validateMethod, string validateSpecificProperty, Entity validatingEntity, IEnumerable<Entity> entitiesForAddToAll, dynamic company, params object[] args)
    {
      _runEntityValidation(this, validateMethod, validateSpecificProperty, validatingEntity, entitiesForAddToAll, company, args);
    }


    /// <summary>
    /// This is the shared worker for both overloads. Arguments reach the script in this order: the
    /// optional property name, then the company, then the caller's args. When validating a specific
    /// property, ".RunSpecific" is called instead of ".Run".
    /// </summary>
    private static void _runEntityValidation(ValidationManager instance, string validateMethod, string validateSpecificProperty, Entity validatingEntity, IEnumerable<Entity> entitiesForAddToAll, dynamic company, object[] args)
    {
      List<object> mergedArgs = new List<object>();


      bool validatingSpecificProperty = !string.IsNullOrEmpty(validateSpecificProperty);
      if (validatingSpecificProperty)
      {
        mergedArgs.Add(validateSpecificProperty);
      }

      mergedArgs.Add(company);
      if (args == null)
      {
        // A null params array would otherwise add nothing, which shifts the script's parameters.
        // One null element keeps the argument count the script expects.
        mergedArgs.Add(args);//if we don't add this, it skips right over the needed null
      }
      else
      {
        mergedArgs.AddRange(args);
      }

      var validationErrorsAsString = instance.runValidation(validateMethod, validatingSpecificProperty, mergedArgs.ToArray());
      instance.postProcessValidationErrors(validatingEntity, validationErrorsAsString, validatingSpecificProperty, entitiesForAddToAll);
    }

    /// <summary>
    /// Merges the script's error string into the entities. For a full run, every existing property
    /// and summary error of each entity is marked for removal, and only errors the script re-adds
    /// survive. For a specific-property run nothing is marked up front, so only the errors the
    /// script flags "r" are removed. Removal happens after the whole string is processed.
    /// </summary>
    private void postProcessValidationErrors(Entity validatingEntity, string validationErrorsAsString, bool validatingSpecificProperty, IEnumerable<Entity> entitiesForAddToAll)
    {
      //Turn the entites for aggregation into a list we can work with at our leasure
      List<Entity> entitiesForMethods = entitiesForAddToAll?.ToList() ?? new List<Entity>();
      if (entitiesForMethods.Count > 0)
      {
        // The validating entity is always appended once, so the cleanup loops below can index both
        // dictionaries by it without a missing key.
        entitiesForMethods = entitiesForAddToAll?.Concat(new Entity[] { validatingEntity }).Distinct().ToList() ?? new List<Entity>() { validatingEntity };
      }
      else
      {
        entitiesForMethods = new List<Entity>() { validatingEntity };
      }



      Dictionary<Entity, List<EntityValidationError>> valESummaryErrorsWeWereValidatingCollection = new Dictionary<Entity, List<EntityValidationError>>();
      Dictionary<Entity, List<EntityValidationError>> existingPPErrorsCollection = new Dictionary<Entity, List<EntityValidationError>>();
      foreach (Entity ent in entitiesForMethods)
      {
        //This aggregates the currently existing validationErrors for determining what should stay when validating just a specific property.
        //This doesn't affect our ability to CREATE validation errors, only to rememeber the ones the validator didn't say should go away
        valESummaryErrorsWeWereValidatingCollection[ent] = validatingSpecificProperty ? new List<EntityValidationError>() : AggregatedSummaryValidationErrors.Instance.Where(e => e.EntityId == ent.EntityId).ToList();
        existingPPErrorsCollection[ent] = validatingSpecificProperty ? new List<EntityValidationError>() : ent.PropertyValidationErrors.ToList();
      }

      // The format is "mode|property|code[|ALL]" records joined by ';'. Empty records are dropped,
      // so an empty string adds nothing. On a full run it then removes every error that was
      // snapshotted.
      var vErrors = validationErrorsAsString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
      foreach (var error in vErrors)
      {
        // A record with fewer than three fields, after any a/r prefix is stripped, throws
        // IndexOutOfRangeException at parts[1] or parts[2].
        string[] parts = error.Split("|".ToCharArray());
        // The a/r prefix is only recognized in specific-property mode. In a full run, a leading
        // "a" or "r" reaches the mode check and throws as an unknown mode.
        bool pepsi = validatingSpecificProperty && parts[0] == "a"; //"add"
        bool mountainDew = validatingSpecificProperty && parts[0] == "r"; //"remove"

        if (pepsi || mountainDew)
        {
          parts = parts.Skip(1).ToArray();
        }

        // The fourth field "ALL" (case-insensitive) applies the add or remove to every entity in
        // entitiesForMethods, not only the validating one.
        bool allFormFlag = parts.Length>3 && parts[3].Equals("ALL", StringComparison.InvariantCultureIgnoreCase);
        PostProcessErrorModes mode = (parts[0].Equals("P") ? PostProcessErrorModes.Property : parts[0].Equals("S") ? PostProcessErrorModes.Summary : PostProcessErrorModes.Unknown);
        string propName = parts[1];
        string errorCode = parts[2];

        switch (mode)
        {
          case PostProcessErrorModes.Unknown:
            throw new ArgumentException(string.Format("The {0} part (index {1}) is not a valid mode value. Expected \"P\" (property error) or \"S\" (summary error); got \"{2}\".", pepsi || mountainDew ? "second" : "first", pepsi || mountainDew ? 1 : 0, parts[0]));

          case PostProcessErrorModes.Property:
            if (mountainDew)//"remove"
            {
              Dictionary<Entity, IEnumerable<EntityValidationError>> temp = new Dictionary<Entity, IEnumerable<EntityValidationError>>();

              if (allFormFlag)
              {
                //go "globally" on all forms, and remove the validation error WE were responsible for.
                foreach (var ent in entitiesForMethods)
                {
                  // This Where is lazy. It is materialized by AddRange below, before cleanup
                  // removes anything from PropertyValidationErrors.
                  temp[ent] = ent.PropertyValidationErrors.Where(e => e.ErrorCode == errorCode && e.PropertyName == propName);
                }
              }
              else
              {
                //just remove it from us
                temp[validatingEntity] = validatingEntity.PropertyValidationErrors.Where(e => e.ErrorCode == errorCode && e.PropertyName == propName);
              }

              //Outside of the enumeration loop on the list index, transfer the errors to remove
              foreach (var kvp in temp)
              {
                existingPPErrorsCollection[kvp.Key].AddRange(kvp.Value);
              }
            }
            else
            {
              if (allFormFlag)
              {
                //add this error to all forms
                foreach (var ent in entitiesForMethods)
                {
                  ent.AddPropertyError(propName, errorCode);
                  // Removing the error from the removal list keeps the one just added, or the
                  // equal one already present, from being deleted in cleanup. This assumes
                  // AddPropertyError reuses an equal existing error.
                  existingPPErrorsCollection[ent].RemoveAll(e => e.ErrorCode == errorCode && e.PropertyName == propName);//So we don't wipe it out in the clean-up (because we added it to the observableCollection we're "going" to wipe)
                }
              }
              else
              {
                //just add it for us
                validatingEntity.AddPropertyError(propName, errorCode);
                existingPPErrorsCollection[validatingEntity].RemoveAll(e => e.ErrorCode == errorCode && e.PropertyName == propName);//So we don't wipe it out in the clean-up (because we added it to the observableCollection we're "going" to wipe)
              }
            }
            break;

          case PostProcessErrorModes.Summary:
            if (mountainDew)//"remove"
            {
              Dictionary<Entity, IEnumerable<EntityValidationError>> temp = new Dictionary<Entity, IEnumerable<EntityValidationError>>();

              if (allFormFlag)
              {
                //go "globally" on all forms, and remove the validation error WE were responsible for.
                foreach (var ent in entitiesForMethods)
                {
                  // This is also lazy and evaluated by AddRange. The match is by EntityId, so it
                  // finds errors added by any earlier validation of the same entity.
                  temp[ent] = AggregatedSummaryValidationErrors.Instance.Where(e => e.ErrorCode == errorCode && e.PropertyName == propName && e.EntityId == ent.EntityId);
                }
              }
              else
              {
                //just remove it from us
                temp[validatingEntity] = AggregatedSummaryValidationErrors.Instance.Where(e => e.ErrorCode == errorCode && e.PropertyName == propName && e.EntityId == validatingEntity.EntityId);
              }

              //Outside of the enumeration loop on the list index, transfer the errors to remove
              foreach (var kvp in temp)
              {
                valESummaryErrorsWeWereValidatingCollection[kvp.Key].AddRange(kvp.Value);
              }
            }
            else
            {
              if (allFormFlag)
              {
                //add this error to all forms
                foreach (var ent in entitiesForMethods)
                {
                  ent.AddSummaryError(propName, errorCode);
                  valESummaryErrorsWeWereValidatingCollection[ent].RemoveAll(e => e.ErrorCode == errorCode && e.PropertyName == propName);//So we don't wipe it out in the clean-up (because we added it to the observableCollection we're "going" to wipe)
                }
              }
              else
              {
                //just add it for us
                validatingEntity.AddSummaryError(propName, errorCode);
                valESummaryErrorsWeWereValidatingCollection[validatingEntity].RemoveAll(e => e.ErrorCode == errorCode && e.PropertyName == propName);//So we don't wipe it out in the clean-up (because we added it to the observableCollection we're "going" to wipe)
              }
            }
            break;
        }
      }

      //clean up
      foreach (var ent in entitiesForMethods)
      {
        // Only entries present in the snapshot or flagged "r" are removed here. Errors added
        // during this call were taken off those lists above.
        foreach (var p in existingPPErrorsCollection[ent])
        {
          ent.PropertyValidationErrors.Remove(p);
        }
        foreach (var s in valESummaryErrorsWeWereValidatingCollection[ent])
        {
          AggregatedSummaryValidationErrors.Instance.Remove(s);
        }
      }
    }
    #endregion private internally-run methods
    
    /// <summary>
    /// Removes every aggregated summary error for the given entity id. A materialized copy is
    /// iterated, so removing items is allowed.
    /// </summary>
    public void RemoveEntitySummaryErrors(string entityId)
    {
      var summaryErrorsForEntity = AggregatedSummaryValidationErrors.Instance.Where(e => e.EntityId == entityId).ToList();
      foreach (var error in summaryErrorsForEntity)
      {
        AggregatedSummaryValidationErrors.Instance.Remove(error);
      }
    }

    private enum PostProcessErrorModes
    {
      Unknown = 0,
      Summary = 1,
      Property = 2,
    }
  }
}
