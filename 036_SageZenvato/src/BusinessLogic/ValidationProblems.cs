using System;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.BusinessLogic {
  /// <summary>
  /// General problem class which allows the consuming legacy code to specify a string problem message.
  /// </summary>
  public class ValidationProblemInvalidID : ValidationProblem {

    /// <summary>
    /// Constructor for a null or empty ID
    /// </summary>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    public ValidationProblemInvalidID(ZenvatoBusinessObject entity)
      : this(entity, "") {
    }

    /// <summary>
    /// Constructor for a null or empty ID
    /// </summary>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    public ValidationProblemInvalidID(ZenvatoBusinessObject entity, string propertyName) {
      // Every overload of this class rejects a null entity before any field is set, so a problem
      // object always has an Object to point the UI at.
      Helpers.CheckForNullReference(entity, "entity");

      // IsEmpty is set first because its setter clears any invalid character; DoesNotExist is then
      // forced false so the three causes stay mutually exclusive.
      IsEmpty = true;
      DoesNotExist = false;

      this.Result = ValidationResult.Error;
      this.Object = entity;
      this.PropertyName = propertyName;

      // With an empty property name, as the shorter overloads pass, the message starts with a
      // space, for example " ID cannot be an empty string."
      this.Message = string.Format("{0} ID cannot be an empty string.", propertyName);
    }

    /// <summary>
    /// Constructor for an ID containing an invalid character
    /// </summary>
    /// <param name="invalidChar">The invalid character encountered in the ID string</param>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    public ValidationProblemInvalidID(char invalidChar, ZenvatoBusinessObject entity)
      : this(invalidChar, entity, "") {
    }

    /// <summary>
    /// Constructor for an ID containing an invalid character
    /// </summary>
    /// <param name="invalidChar">The invalid character encountered in the ID string</param>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    public ValidationProblemInvalidID(char invalidChar, ZenvatoBusinessObject entity, string propertyName) {
      Helpers.CheckForNullReference(entity, "entity");

      // The InvalidChar setter also clears IsEmpty, so a nonzero character alone marks the cause;
      // passing '\0' leaves both flags false.
      this.InvalidChar = invalidChar;

      this.Result = ValidationResult.Error;
      this.Object = entity;
      this.PropertyName = propertyName;

      this.Message = string.Format("{0} ID cannot contain the character '{1}'.", 
                                   propertyName, InvalidChar);
    }

    /// <summary>
    /// Constructor for an ID pointing to a data table that is empty
    /// </summary>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    /// <param name="idDoesNotExist">Indicates whether the ID is actually empty (null or empty), or the ID is attempting to point to a data table which doesn't have any records.</param>
    public ValidationProblemInvalidID(ZenvatoBusinessObject entity, bool idDoesNotExist)
      : this(entity, idDoesNotExist, "") {
    }

    /// <summary>
    /// Constructor for an ID pointing to a data table that is empty
    /// </summary>
    /// <param name="entity">The business object that the validation problem was detected on</param>
    /// <param name="idDoesNotExist">Indicates whether the ID is actually empty (null or empty), or the ID is attempting to point to a data table which doesn't have any records.</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param> 
    public ValidationProblemInvalidID(ZenvatoBusinessObject entity, bool idDoesNotExist, string propertyName) {
      Helpers.CheckForNullReference(entity, "entity");

      // The flag chooses between the two causes: true gives "does not exist", false gives the same
      // empty-ID message as the first constructor.
      this.IsEmpty = !idDoesNotExist;
      this.DoesNotExist = idDoesNotExist;

      this.Result = ValidationResult.Error;
      this.Object = entity;
      this.PropertyName = propertyName;

      if (this.IsEmpty)
        this.Message = string.Format("{0} ID cannot be an empty string.", propertyName);
      else
        this.Message = string.Format("{0} ID does not exist.", propertyName);
    }

    /// <summary>
    /// Indicates whether this problem is caused by an empty id string
    /// </summary>
    public bool IsEmpty {
      get { return m_isEmpty; }
      // The assignment inside the condition is deliberate: it stores the value and, only when
      // true, wipes the invalid character so an empty ID never also reports one.
      set {
        if (m_isEmpty = value)
          m_invalidChar = '\0';
      }
    }
    private bool m_isEmpty;

    /// <summary>
    /// Gets the invalid character encountered in the ID string, or '0' if the problem was 
    /// not caused by an invalid character.
    /// </summary>
    public char InvalidChar {
      get { return m_invalidChar; }
      protected set {
        // '\0' means "no invalid character" and is ignored, so this setter can never turn IsEmpty
        // back on or clear an existing character.
        if (value != '\0') {
          IsEmpty = false;
          m_invalidChar = value;
        }
      }
    }
    private char m_invalidChar;

    /// <summary>
    /// Gets the true if this problem is caused by an non-empty id string that doesn't point
    /// to any of the records in the corresponding data table.
    /// </summary>
    public bool DoesNotExist {
      // Only the constructors taking idDoesNotExist set this to true; the invalid-character path
      // leaves it false.
      get { return m_doesNotExist; }
      protected set { m_doesNotExist = value; }
    }
    private bool m_doesNotExist;
  }

  /// <summary>
  /// Maintenance-specific validation problem class, which allows the user to specify 
  /// the grid row on which the validation problem was detected.
  /// </summary>
  public class ValidationProblemInvalidIdOnGrid : ValidationProblemInvalidID {
    /// <summary>
    /// Row 0 is what every overload without a problemRow argument stores, so 0 stands for "no
    /// specific row" unless callers treat it as a real row.
    /// </summary>
    private int m_problemRow;

    /// <summary>
    /// Constructor for a null or empty ID.  
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity)
      : this(maintenanceEntity, "") {
    }

    /// <summary>
    /// Constructor for a null or empty ID.
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity, string propertyName)
      : this(maintenanceEntity, propertyName, 0) {
    }

    /// <summary>
    /// Constructor for a null or empty ID.
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    /// <param name="problemRow">The maintenance grid row on which the problem was detected.</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity, string propertyName,
                                           int problemRow)
      : base(maintenanceEntity, propertyName) {
      // The base constructor has already set the message and flags; only the row is added here.
      this.m_problemRow = problemRow;
    }

    /// <summary>
    /// Constructor for an ID containing an invalid character.  
    /// </summary>
    /// <param name="invalidChar">The invalid character encountered in the ID string</param>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    public ValidationProblemInvalidIdOnGrid(char invalidChar, MaintenanceBusinessObject maintenanceEntity)
      : this(invalidChar, maintenanceEntity, "") {
    }

    /// <summary>
    /// Constructor for an ID containing an invalid character.
    /// </summary>
    /// <param name="invalidChar">The invalid character encountered in the ID string</param>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    public ValidationProblemInvalidIdOnGrid(char invalidChar, MaintenanceBusinessObject maintenanceEntity, string propertyName)
      : this(invalidChar, maintenanceEntity, propertyName, 0) {
    }

    /// <summary>
    /// Constructor for an ID containing an invalid character.
    /// </summary>
    /// <param name="invalidChar">The invalid character encountered in the ID string</param>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    /// <param name="problemRow">The maintenance grid row on which the problem was detected.</param>
    public ValidationProblemInvalidIdOnGrid(char invalidChar, MaintenanceBusinessObject maintenanceEntity, string propertyName, int problemRow)
      : base(invalidChar, maintenanceEntity, propertyName) {
      this.m_problemRow = problemRow;
    }

    /// <summary>
    /// Constructor for an ID pointing to a data table that is empty.
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="idDoesNotExist">Indicates whether the ID is actually empty (null or empty), or the ID is attempting to point to a data table which doesn't have any records.</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity, bool idDoesNotExist)
      : this(maintenanceEntity, idDoesNotExist, "") {
    }

    /// <summary>
    /// Constructor for an ID pointing to a data table that is empty.
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="idDoesNotExist">Indicates whether the ID is actually empty (null or empty), or the ID is attempting to point to a data table which doesn't have any records.</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity, bool idDoesNotExist, string propertyName)
      : this(maintenanceEntity, idDoesNotExist, propertyName, 0) {
    }

    /// <summary>
    ///  Constructor for an ID pointing to a data table that is empty.
    /// </summary>
    /// <param name="maintenanceEntity">The business object that the validation problem was detected on</param>
    /// <param name="idDoesNotExist">Indicates whether the ID is actually empty (null or empty), or the ID is attempting to point to a data table which doesn't have any records.</param>
    /// <param name="propertyName">The name of the busines object property that the validation problem was detected on</param>
    /// <param name="problemRow">The maintenance grid row on which the problem was detected.</param>
    public ValidationProblemInvalidIdOnGrid(MaintenanceBusinessObject maintenanceEntity, bool idDoesNotExist, string propertyName, int problemRow)
      : base(maintenanceEntity, idDoesNotExist, propertyName) {
      this.m_problemRow = problemRow;
    }

    /// <summary>
    /// Gets the maintenance grid row on which the problem was detected.
    /// </summary>
    public int ProblemRow {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_problemRow; }
      [System.Diagnostics.DebuggerStepThrough]
      set { m_problemRow = value; }
    }
  }

  /// <summary>
  /// This class is designed to be thrown when the user attempts to change the type of
  /// a customer from customer to prospect, when that customer already has sales quotes,
  /// orders, invoices or credit memos.
  /// </summary>
  public class ValidationProblemInvalidProspect : ValidationProblem {
    /// <summary>
    /// Constructor for a problem which occured in a maintenance business object
    /// </summary>
    /// <param name="maintenanceEntity">The maintenance business object which caused the problem</param>
    public ValidationProblemInvalidProspect(MaintenanceBusinessObject maintenanceEntity) {
      // The message is fixed and does not depend on the entity, so one instance text fits every
      // customer.
      Helpers.CheckForNullReference(maintenanceEntity, "maintenanceEntity");

      this.Result = ValidationResult.Error;
      this.Object = maintenanceEntity;
      this.Message = string.Format("Customers with sales orders, invoices, or credit memos cannot be converted to prospects.");
    }
  }

  /// <summary>
  /// This class allows consuming legacy code to specify a different error message when 
  /// the user attempts to set the Job's LaborBurdenPercent property to an invalid value.
  /// </summary>
  public class ValidationProblemJobLaborBurdenPercent : ValidationProblem {
    /// <summary>
    /// Constructor for a problem with a labor burden percent property on a business object.
    /// </summary>
    /// <param name="entity">The business object which caused the problem</param>
    public ValidationProblemJobLaborBurdenPercent(ZenvatoBusinessObject entity) {
      Helpers.CheckForNullReference(entity, "entity");

      this.Result = ValidationResult.Error;
      this.Object = entity;
      // The range here is only text for the user; the check that raises this problem lives with
      // the caller.
      this.Message = "The labor burden percent must be a numeric value between 0 and 999.99 percent.";
    }
  }


  /// <summary>
  /// This class allows consuming legacy code to specify a different error message when 
  /// the user attempts to set the Job's PercentComplete property to an invalid value.
  /// </summary>
  public class ValidationProblemJobPercentComplete : ValidationProblem {
    /// <summary>
    /// Constructor for a problem with a positive percent property on a business object.
    /// </summary>
    /// <param name="maintenanceEntity">The business object which caused the problem</param>
    public ValidationProblemJobPercentComplete(MaintenanceBusinessObject maintenanceEntity) {
      Helpers.CheckForNullReference(maintenanceEntity, "maintenanceEntity");

      this.Result = ValidationResult.Error;
      this.Object = maintenanceEntity;
      this.Message = "The percent complete must be a numeric value between 0 and 100 percent.";
    }
  }


  /// <summary>
  /// This class allows consuming legacy code to specify a different error message when 
  /// the user attempts to set the Job's RetainagePercent property to an invalid value.
  /// </summary>
  public class ValidationProblemJobRetainagePercent : ValidationProblem {
    /// <summary>
    /// Constructor for a problem with a positive percent property on a business object.
    /// </summary>
    /// <param name="entity">The business object which caused the problem</param>
    public ValidationProblemJobRetainagePercent(ZenvatoBusinessObject entity) {
      Helpers.CheckForNullReference(entity, "entity");

      this.Result = ValidationResult.Error;
      this.Object = entity;
      this.Message = "The retainage percent must be a numeric value between 0 and 100 percent.";
    }
  }

  /// <summary>
  /// This class allows consuming legacy code to specify a different error message when 
  /// the user attempts to set the UsePhases flag on an already existing job, when that 
  /// job has already been used on a transaction.
  /// </summary>
  public class ValidationProblemJobUsePhases : ValidationProblem {
    /// <summary>
    /// Constructor for a problem with a positive percent property on a business object.
    /// </summary>
    /// <param name="maintenanceEntity">The business object which caused the problem.</param>
    /// <param name="problemType">The previously stored problem type</param>
    public ValidationProblemJobUsePhases(MaintenanceBusinessObject maintenanceEntity, MaintenanceValidationProblemTag.ProblemTypes problemType) {
      // The tag records which of the two cases fired so later handlers can tell a caution from a
      // blocking error.
      Helpers.CheckForNullReference(maintenanceEntity, "maintenanceEntity");

      MaintenanceValidationProblemTag tag = new MaintenanceValidationProblemTag();

      // A problemType other than the two handled cases leaves Message unset, Result at its default
      // and the tag with its default ProblemType.
      switch (problemType) {
        // Caution problem used when editing an existing job with a UsePhases flag,
        // which will delete the existing estimates data
        case MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases: {
            tag.ProblemType = MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases;
            this.Message =
              "Modifying use phases will cause existing estimates data to be lost.";
            // Caution rather than Error lets the user go ahead after being warned that estimates
            // will be lost.
            this.Result = ValidationResult.Caution;
            break;
          }
        // Error problem used if the use phases flag is changed on a job record which has already
        // been used on transactions.
        case MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases_And_AppliedToTransaction: {
            tag.ProblemType = MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases_And_AppliedToTransaction;
            this.Message =
              "The Use Phases flag cannot be changed because this job has been used on a transaction. For tips on finding where it is used, click Help.";
            this.Result = ValidationResult.Error;
            this.Object = maintenanceEntity;
            break;
          }
      }

      this.Tag = tag;
      // Set again after the switch so Object is filled in on every path, including the caution
      // case.
      this.Object = maintenanceEntity;
    }
  }

  /// <summary>
  /// This class is designed to be thrown when the user attempts to delete a maintenance
  /// record, which cannot be deleted because it is referenced by some other part of
  /// the software.
  /// </summary>
  public class ValidationProblemRelatedRecordExists : ValidationProblem {
    /// <summary>
    /// Constructor for a problem which indicates that the maintenance object
    /// couldn't be deleted, because it is referenced.
    /// </summary>
    /// <param name="recordType">The type of record which the business object is referenced by</param>
    /// <param name="maintenanceEntity">The maintenance business object which cannot be deleted</param>
    public ValidationProblemRelatedRecordExists( Sage.Zenvato.Common.RelatedRecordType recordType, 
                                                 MaintenanceBusinessObject maintenanceEntity ) {
      // The parameter name passed here has a trailing space, so that is the name the null check
      // reports.
      Helpers.CheckForNullReference(maintenanceEntity, "maintenanceEntity ");

      this.RecordType = recordType;

      this.Result = ValidationResult.Error;
      this.Object = maintenanceEntity;
      // GetType() prints the full type name, for example "The Sage.Zenvato.BusinessLogic.X is in
      // use by SomeRecordType".
      this.Message = string.Format("The {0} is in use by {1}", 
                                   maintenanceEntity.GetType(), 
                                   this.RecordType);
      MaintenanceValidationProblemTag tag = new MaintenanceValidationProblemTag();
      tag.ProblemType = MaintenanceValidationProblemTag.ProblemTypes.RelatedRecordExists;
      this.Tag = tag;
    }

    /// <summary>
    /// Same problem and tag, but lets the caller downgrade or change the severity from the default
    /// Error.
    /// </summary>
    public ValidationProblemRelatedRecordExists(Sage.Zenvato.Common.RelatedRecordType recordType,
                                                MaintenanceBusinessObject maintenanceEntity, ValidationResult result) 
      : this(recordType, maintenanceEntity) {

      // Runs after the chained constructor, so it overrides the Error set there.
      this.Result = result;
    }   
               
    public Sage.Zenvato.Common.RelatedRecordType RecordType { get; protected set; }

  }
}
