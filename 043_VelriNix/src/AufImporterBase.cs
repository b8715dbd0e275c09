/*
 * Imports an AUF file, whose tab-separated lines start with a line-type field, into an entity tree
 * rooted at a Company. GetAufLines reads or decrypts the file into field lists, and the GetAuf*
 * helpers pull header values from them. ImportAuf then works in two passes: it turns each line and
 * each matching import rule into a queue of CreateEntity and SetProperty operations, then replays
 * that queue against a stack holding the current path from the root entity. attachEntity and the
 * SetProperty step share that stack and m_company, so operations must be replayed in the order
 * they were queued. Subclasses supply vendor-specific pre- and post-processing, and static helpers
 * tidy each employee's covered individuals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VelriNix.Crypto;
using VelriNix.Prototypes;
using System.Text.RegularExpressions;

namespace VelriNix
{
    public abstract class AufImporterBase
    {
        /// <summary>
        /// Kinds of event ImportAuf reports through its progress callback. ProgressPct carries a
        /// position and a total in the two int arguments, EmpFound carries the running employee
        /// count, and ImportError carries a message naming the zero-based line.
        /// </summary>
        public enum ProgressCallbackType
        {
            ProgressPct,
            EmpFound,
            AcaRecordFound,
            ImportError
        }

        /// <summary>
        /// Header values collected by GetAufInfo; nothing in this class checks them.
        /// </summary>
        public class AufInfo
        {
            public string Ein { get; set; }
            public string CompanyName { get; set; }
            public string Version { get; set; }
            public int Year { get; set; }
            public string VendorApp { get; set; }

            public AufInfo(string ein, string companyName, string version, int year, string vendorApp)
            {
                Ein = ein;
                CompanyName = companyName;
                Version = version;
                Year = year;
                VendorApp = vendorApp;
            }
        }

        public enum ImportOperationType
        {
            CreateEntity,
            SetProperty
        }

        /// <summary>
        /// One queued step of the import. CreateEntity uses EntityName and ParentEntityName,
        /// SetProperty uses EntityName, PropertyName and PropertyValue, and LineIndex is the
        /// zero-based source line used in error messages.
        /// </summary>
        private class ImportOperation
        {
            public ImportOperationType ImportOperationType { get; set; }
            public string EntityName { get; set; }
            public string PropertyName { get; set; }
            public string PropertyValue { get; set; }
            public int LineIndex { get; set; }
            public string ParentEntityName { get; set; }
        }

        private class EntityRelationshipDefinition
        {
            public EntityRelationshipDefinition Parent { get; set; }
            public string EntityName { get; set; }
            public List<EntityRelationshipDefinition> Children { get; set; }
        }

        /// <summary>
        /// Built by the first pass of ImportAuf and replayed in order by the second; ImportAuf
        /// creates a new list on each call.
        /// </summary>
        private List<ImportOperation> m_importOperations;
        private AufDefDocument m_aufDefDocument;
        /// <summary>
        /// Path from the root Company to the most recently attached entity. attachEntity pushes
        /// onto it and pops back to a parent, and SetProperty pops back to the entity it targets.
        /// </summary>
        private Stack<Entity> m_currentEntities;
        /// <summary>
        /// Root entity, assigned when an entity is attached with no parent type; ImportAuf returns
        /// it.
        /// </summary>
        private Company m_company;
        /// <summary>
        /// When nonzero, _getYear returns this value instead of reading the year from the
        /// employee's type name.
        /// </summary>
        public static int Year { get; set; }

        /// <summary>
        /// Returns the root entity built from the lines. lineFields must already be split into
        /// trimmed fields, as GetAufLines produces, and maxItems, when set, limits how many
        /// employees are fully imported.
        /// </summary>
        public Entity ImportAuf(
            AufDefDocument aufDefDocument, 
            List<AufImportRule> importRules, 
            List<AufImportTranslateHandler> importHandlers, 
            List<List<string>> lineFields, 
            Action<ProgressCallbackType, string, int, int> progressCallback, 
            int? maxItems, 
            string vendorCode)
        {
            if (progressCallback != null)
                progressCallback(ProgressCallbackType.ProgressPct, "Initializing", 0, 1);

            //Loop through our list of done-by-hand fixes, and apply them if required
            PreprocessAufLines(lineFields, vendorCode);

            m_aufDefDocument = aufDefDocument;

            var lineCount = lineFields.Count;

            m_currentEntities = new Stack<Entity>();

            int employeeCount = 0;

            // Log messages add one to the index so they show one-based line numbers, while
            // ImportError messages pass the zero-based index unchanged.
            Action<string, int> log = (message, lineIndex) => { Logger.Log("{0} at line {1}...", message, lineIndex + 1); };

            //Create an array of strings representing the AUF line types we are interested in displaying in
            //the status/progress window during the processing of the .AEF file.
            var lineTypesForDisplayUpdates = new string[] { "ALE", "AGG", "DGE", "ECV", "ECI", "OCP" };

            var allCoveredPersons = new List<Entity>();

            #region Build import operations
            // First pass: for each line, every import rule for its line type adds an optional
            // CreateEntity followed by a SetProperty. The entity tree is not touched yet.
            m_importOperations = new List<ImportOperation>();
            for (var lineIndex = 0; lineIndex < lineCount; lineIndex++)
            {
                //Get the fields for this line
                var fields = lineFields[lineIndex];
                if (fields.Count == 0)
                    continue;

                //Get the line type for this line
                var aufLineType = fields[0];
                // A type field beginning with a semicolon, hyphen or slash marks a comment line,
                // which produces no operations.
                if (aufLineType.StartsWith(";") || aufLineType.StartsWith("-") || aufLineType.StartsWith("/"))
                {
                    log("Comment character found, skipping", lineIndex);
                    continue;
                }

                //If this is one of our display types, let the user know we have a new record
                if (lineTypesForDisplayUpdates.Contains(aufLineType) && progressCallback != null)
                    progressCallback(ProgressCallbackType.AcaRecordFound, "", 0, 0);
                
                log(string.Format("Finding AUF definition for line type \"{0}\"", aufLineType), lineIndex);

                //Get the AUF line definition for this line type
                var aufLineDef = m_aufDefDocument.Get(aufLineType);
                // An unknown line type is reported and the whole line is skipped, so none of its
                // rules run.
                if (aufLineDef == null)
                {
                    var message = string.Format("Unrecognized line type \"{0}\" does not exist, skipping", aufLineType);
                    if (progressCallback != null)
                        progressCallback(ProgressCallbackType.ImportError, string.Format("{0} at line {1}", message, lineIndex), 0, 0);
                    log(message, lineIndex);
                    continue;
                }

                log("Finding import rules", lineIndex);
                
                //Find all the import rules that specify the current line type
                var appliedRules = importRules.Where(ir => ir.AufLineType == aufLineType).ToList();
                
                //Process each applied rule
                foreach (var lineInputRule in appliedRules)
                {
                    //See if this import rule specifies the context of a new entity for this line type
                    string fieldValue = "";

                    //If we have a new entity, schedule the entity creation...
                    if (lineInputRule.CausesNewEntity)
                    {
                        log(String.Format("Caching CreateEntity directive for entity type \"{0}\"", 
                            lineInputRule.TargetEntityType), 
                            lineIndex);

                        // The CreateEntity is queued before this rule's SetProperty, so on replay
                        // the new entity is already on top of the stack when its first property is
                        // set.
                        addOperation(ImportOperationType.CreateEntity, lineInputRule.TargetEntityType, "", "", lineIndex, lineInputRule.ParentEntityType);
                        
                        // This count covers every Employee-creating rule seen, including employees
                        // that maxItems later skips.
                        if (lineInputRule.TargetEntityType == "Employee")
                        {
                            employeeCount++;
                            if (progressCallback != null)
                                progressCallback(ProgressCallbackType.EmpFound, "", employeeCount, 0);
                        }
                    }

                    //If this input rule specifies a field, handle it
                    if (!string.IsNullOrEmpty(lineInputRule.AufFieldName))
                    {
                        log("Import rule specifies a field", lineIndex);
                        
                        log(string.Format("Finding AUF definition for field type \"{0}\"", lineInputRule.AufFieldName), lineIndex);

                        //Find the file definition that matches the specified field
                        var targetFieldDef =
                            aufLineDef.FieldDefs.Where(fd => fd.FieldName == lineInputRule.AufFieldName)
                                .SingleOrDefault();

                        //IFF we were unable to find our target field definition, skip this rule.
                        if (targetFieldDef == null)
                        {
                            var message = string.Format("Unrecognized field def reference \"{0}.{1}\" ignored", lineInputRule.AufLineType, lineInputRule.AufFieldName);
                            if (progressCallback != null)
                                progressCallback(ProgressCallbackType.ImportError, string.Format("{0} at line {1}", message, lineIndex), 0, 0);
                            log(message, lineIndex);
                            // A missing field definition skips only this rule's SetProperty; a
                            // CreateEntity already queued for the same rule stays in the queue.
                            continue;
                        }

                        //Get the value of the target field using the line data and the 
                        //target field definition
                        if (fields.Count > targetFieldDef.FieldIndex)
                        {
                            // Field values are upper-cased before translation. When the line is
                            // too short, the value stays empty and a SetProperty with an empty
                            // value is still queued.
                            fieldValue = fields[targetFieldDef.FieldIndex].ToUpper();

                            log(string.Format("Resolved field value \"{0}\".", fieldValue), lineIndex);
                        }
                        else
                        {
                            log("Field does not exist in source AUF!", lineIndex);
                        }

                        //Translate fieldValue
                        if (!string.IsNullOrEmpty(lineInputRule.TranslateFunctionName))
                        {
                            log(string.Format("Looking for translate function {0}", lineInputRule.TranslateFunctionName), lineIndex);

                            // Handlers are matched on the part of their method name after the last
                            // period, so "Handlers.FormatDate" matches a rule naming "FormatDate".
                            // SingleOrDefault throws if two handlers share that short name. The
                            // handler gets the single field value, and its result is cast to
                            // string.
                            var importHandler = importHandlers.Where(h => stripMethodScope(h.Method.MethodName) == lineInputRule.TranslateFunctionName).SingleOrDefault();
                            if (importHandler != null)
                            {
                                log("Translate function found.  Executing", lineIndex);
                                fieldValue = (string)importHandler.Method.Delegate.Invoke(new object[] { fieldValue });
                                log(string.Format("Translated field value to \"{0}\"", fieldValue), lineIndex);
                            }
                            else
                            {
                                log("Translate function does not exist!", lineIndex);
                            }

                        }
                    }
                    //If there is a translate function specified, but no input field specified, the "field value"
                    //is actually everything that was read on this line...in this case just call the function
                    //with all fields for this line and return back its one-and-only value...
                    else
                    {
                        log("Import rule does not specify a field", lineIndex);
                        
                        if (!string.IsNullOrEmpty(lineInputRule.TranslateFunctionName))
                        {
                            log(string.Format("Looking for translate function {0}", lineInputRule.TranslateFunctionName), lineIndex);

                            var importHandler = importHandlers.Where(h => stripMethodScope(h.Method.MethodName) == lineInputRule.TranslateFunctionName).SingleOrDefault();
                            // With no field named, only an all-fields handler is accepted, and it
                            // gets the whole field list for the line. Any other handler, or none,
                            // leaves the value empty.
                            if (importHandler != null && importHandler is AufImportTranslateHandler.AufImportTranslateAllFieldsHandler)
                            {
                                log("Translate function found.  Executing", lineIndex);
                                fieldValue = (string)importHandler.Method.Delegate.Invoke(new object[] { fields });
                                log(string.Format("Translated field value to \"{0}\"", fieldValue), lineIndex);
                            }
                            else
                            {
                                log("Translate function does not exist!", lineIndex);
                            }
                        }
                    }

                    log(
                        string.Format(
                            "Caching SetProperty directive for entity type \"{0}\", property \"{1}\"",
                            lineInputRule.TargetEntityType,
                            lineInputRule.TargetPropertyName), 
                            lineIndex);

                    // Every rule that reaches this point queues a SetProperty. That includes
                    // entity-creating rules with no field or translate function, which then carry
                    // an empty value.
                    addOperation(ImportOperationType.SetProperty, lineInputRule.TargetEntityType, lineInputRule.TargetPropertyName, fieldValue, lineIndex, "");
                }
            }

            #endregion

            #region Execute import operations sequentially to create entities

            // Second pass: replays the queue in order, building the tree through attachEntity and
            // setting properties on entities found on the context stack.
            Logger.Log("Executing import operations...");
            
            int entityImportCount = 0;
            // Set once the employee count passes maxItems. From then on, Employee and
            // CoveredIndividual operations are skipped while other entity types are still
            // imported.
            bool isTestDriveMode = false;

            // lineCount is reused here as the operation total for progress reporting.
            lineCount = m_importOperations.Count;

            int operationIndex = 0;
            foreach (var iop in m_importOperations)
            {
                operationIndex++;
                if (progressCallback != null)
                    progressCallback(ProgressCallbackType.ProgressPct, "", operationIndex, lineCount);
                switch (iop.ImportOperationType)
                {
                    case ImportOperationType.CreateEntity:

                        Logger.Log("Creating entity {0}...", iop.EntityName);
                        
                        Logger.Log("Finding entity definition...");

                        //Test drive stuff
                        if (isTestDriveMode)
                        {
                            if (iop.EntityName == "Employee" || iop.EntityName == "CoveredIndividual")
                            {
                                Logger.Log("Skipping entity for test drive");
                                break;
                            }
                        }
                        
                        if (iop.EntityName == "Employee")
                        {
                            entityImportCount++;
                            // Example: with maxItems 5, the sixth Employee CreateEntity turns on
                            // test-drive mode and is itself skipped, along with its properties and
                            // covered individuals. With maxItems null, no limit applies.
                            if (maxItems.HasValue && entityImportCount > maxItems.Value)
                            {
                                isTestDriveMode = true;
                                break;
                            }
                        }
                        // StateAleMemberInfo entities, and their properties further down, are
                        // dropped when the list manager runs as a year before 2019.
                        if (iop.EntityName == "StateAleMemberInfo" && ListManager.RunAsYear < 2019) break;

                        //Create an entity and cache it...translate function may have changed it...
                        var entity = CreateEntity(iop.EntityName);
                        if (entity == null)
                        {
                            var message = String.Format("Could not create entity");
                            if (progressCallback != null)
                                progressCallback(ProgressCallbackType.ImportError, String.Format("{0} at line {1}", message, iop.LineIndex), 0, 0);
                            log(message, iop.LineIndex);
                            Logger.Log("Could not create entity.");
                        }
                        else
                        {
                            Logger.Log("Entity created.");
                            
                            // Every created entity is collected here, not only covered persons;
                            // the list only drives the finalizing progress count below.
                            allCoveredPersons.Add(entity);

                            //Add entity to proper context...
                            attachEntity(entity, iop.ParentEntityName);
                        }
                        break;

                    case ImportOperationType.SetProperty:
                        Logger.Log("Setting property {0}.{1}...", iop.EntityName, iop.PropertyName);

                        //Test drive stuff
                        if (isTestDriveMode)
                        {
                            if (iop.EntityName == "Employee" || iop.EntityName == "CoveredIndividual")
                            {
                                Logger.Log("Skipping entity for test drive");
                                break;
                            }
                        }

                        if (iop.EntityName == "StateAleMemberInfo" && ListManager.RunAsYear < 2019) break;

                        //Set the property on the entity
                        var peekedEntity = m_currentEntities.Peek();
                        // Pops entities until the top one has the operation's entity name, so the
                        // target must be somewhere on the stack, otherwise Peek on the emptied
                        // stack throws. Example: with a stack of Company, Employee,
                        // CoveredIndividual, a SetProperty for Employee pops the
                        // CoveredIndividual.
                        while (peekedEntity.EntityName != iop.EntityName)
                        {
                            m_currentEntities.Pop();
                            peekedEntity = m_currentEntities.Peek();
                        }

                        // For the vendor codes listed in doVendorValueHacks, IsElectronicOnly is
                        // never set.
                        var newValue = iop.PropertyValue;
                        var propertyName = iop.PropertyName;

                        //IRS transmitter notification is not available to 1095 vendors
                        if (doVendorValueHacks(vendorCode, propertyName, newValue))
                            break;

                        // Any exception thrown by Set is caught and discarded, and replay
                        // continues with the next operation.
                        try
                        {
                            peekedEntity.Set(propertyName, newValue);
                        }
                        catch
                        {
                        }
                        break;
                }
            }

            //Finalize the entities...
            
            int i = operationIndex;
            // This loop only advances the progress bar, one step per created entity after the
            // operation steps.
            foreach (var ape in allCoveredPersons)
            {
                i++;
                if (progressCallback != null) 
                    progressCallback(ProgressCallbackType.ProgressPct, "Finalizing", i, lineCount);
            }

            //Sort the employees by last name
            var entityNames = new Dictionary<string, string>();
            // Last names are cached per EntityId, so each employee's LastName is read once however
            // many comparisons the sort makes.
            Func<Employee, string> getEntityName = (emp) =>
            {
                if (entityNames.ContainsKey(emp.EntityId))
                    return entityNames[emp.EntityId];
                var retv = emp.Get<string>("LastName");
                entityNames[emp.EntityId] = retv;
                return retv;
            };

            var results = new Dictionary<string, int>();

            // Relies on m_company having been set when the root entity was attached. Comparison
            // results are cached under the two EntityIds joined together, and the comparison
            // passes the second employee's name to string.Compare before the first.
            m_company.Employees.Sort(
                (item1, item2) =>
                {
                    string entityKey = item1.EntityId + item2.EntityId;
                    if (results.ContainsKey(entityKey))
                        return results[entityKey];
                    string s1 = getEntityName(item1);
                    string s2 = getEntityName(item2);

                    int retv = string.Compare(s2, s1);
                    results[entityKey] = retv;
                    return retv;
                });

            //Finally, handle vendor specific requirements
            PostProcessEmployees(vendorCode, m_company);

            #endregion

            return m_company;
        }

        /// <summary>
        /// Returns true only when vendorCode is one of the four listed codes and the property is
        /// IsElectronicOnly; the value argument is never consulted.
        /// </summary>
        private bool doVendorValueHacks(string vendorCode, string name, string value)
        {
            if ((new string[] { "ABR036", "ACP040", "APO042", "SIP037" }).Contains(vendorCode) && name == "IsElectronicOnly")
            {
                return true;
            }
            return false;
        }

        #region Helpers

        /// <summary>
        /// Returns one trimmed field list per line. A path ending in .aef, in any case, is
        /// decrypted with the key first. Any other path is read as plain text with empty lines
        /// dropped, and the key is not used.
        /// </summary>
        public static List<List<string>> GetAufLines(string aufPath, string encryptionKey)
        {
            if (aufPath.ToLower().EndsWith(".aef"))
            {
                // Windows line endings are reduced to a single newline before the text is split
                // into lines.
                var fileContents = AESCrypto.DecryptFile(aufPath, encryptionKey).Replace("\r\n", "\n");
                var lines = fileContents
                    .Split("\n".ToCharArray())
                    .ToList()
                    .Select(l => l.Split("\t".ToCharArray()).Select(f => f.Trim()).ToList()).ToList();

                // Everything from the first line whose type field is not three characters long is
                // cut off, for example the empty line after a final newline. If that line is the
                // very first one, or every line qualifies, cutoff stays 0 and nothing is removed.
                int cutoff = 0;

                for (int i = 0; i < lines.Count; i++)
                {
                    if (lines[i][0].Length != 3)
                    {
                        cutoff = i;
                        break;
                    }
                }
                if (cutoff > 0)
                {
                    lines.RemoveRange(cutoff, lines.Count - cutoff);
                }

                return lines;
            }
            else
            {
                return File
                    .ReadAllLines(aufPath).Where(l => !string.IsNullOrEmpty(l))
                    .Select(l => l.Split("\t".ToCharArray()).Select(f => f.Trim()).ToList()).ToList();
            }
        }

        /// <summary>
        /// Returns the text after the last period, so "A.B.Translate" gives "Translate"; a name
        /// without a period is returned unchanged.
        /// </summary>
        private string stripMethodScope(string methodName)
        {
            int lastPeriodPos = methodName.LastIndexOf(".");
            if (lastPeriodPos == -1)
                return methodName;
            return methodName.Substring(lastPeriodPos + 1, methodName.Length - lastPeriodPos - 1);
        }

        private void addOperation(ImportOperationType importOperationType, string entityName, string propertyName, string propertyValue, int lineIndex, string parentEntityName)
        {
            m_importOperations.Add(new ImportOperation()
            {
                ImportOperationType = importOperationType,
                EntityName = entityName,
                PropertyName = propertyName,
                PropertyValue = propertyValue,
                LineIndex = lineIndex,
                ParentEntityName = parentEntityName
            });
        }

        /// <summary>
        /// Change notification is switched off on every entity created here.
        /// </summary>
        protected static Entity CreateEntity(string entityName)
        {
            var entity = SpecializedEntityCreator.Create(entityName);
            entity.IsChangeNotificationDisabled = true;
            return entity;
        }


        /// <summary>
        /// The entity is dynamic, so m_company can take it directly, and the collection name and
        /// the Add call below bind at run time against the real types.
        /// </summary>
        private void attachEntity(dynamic entityToAttach, string parentEntityType)
        {
            Logger.Log("Attaching entity...");

            //Get the parent entity
            //If the parent entity type is empty, it is a root node, so just
            //clear the current entity stack, and push it...
            if (string.IsNullOrEmpty(parentEntityType))
            {
                // An empty parent type makes the entity the root: it becomes m_company and the
                // stack restarts holding only it.
                Logger.Log("Setting entity as root...");

                m_company = entityToAttach;
                m_currentEntities.Clear();
                m_currentEntities.Push(entityToAttach);
                return;
            }

            // Pops until the nearest entity of the parent type is on top, so a new Employee that
            // follows a CoveredIndividual climbs back to the Company.
            Logger.Log("Looking for parent entity type {0}...", parentEntityType);

            //Find the parent entity in the stack
            while (m_currentEntities.Count > 0 && m_currentEntities.Peek().EntityName != parentEntityType)
            {
                m_currentEntities.Pop();
            }

            //If no parents found, propogate an error
            if (m_currentEntities.Count == 0)
                throw new Exception(string.Format("Parent entity type \"{0}\" does not exist in the context stack", parentEntityType));

            var peekedEntity = m_currentEntities.Peek();
            // The collection name is the entity name plus "s", so "CoveredIndividual" becomes
            // "CoveredIndividuals", which getChildCollection maps to a list.
            var parentEntityCollectionName = entityToAttach.EntityName + "s";

            Logger.Log("Parent entity found...");

            var childCollection = getChildCollection(peekedEntity, parentEntityCollectionName);
            
            childCollection.Add(entityToAttach);
            // The child is pushed so that the SetProperty operations and nested children that
            // follow find it on top.
            m_currentEntities.Push(entityToAttach);

            Logger.Log("Entity attached.");
        }

        /// <summary>
        /// Maps a collection name to the parent's list. The first three names require the parent to
        /// be a Company and CoveredIndividuals requires an Employee; any other name throws
        /// ArgumentException.
        /// </summary>
        private System.Collections.IEnumerable getChildCollection(Entity parentEntity, string childCollectionName)
        {
            switch (childCollectionName)
            {
                case "AleMembers":
                    return (parentEntity as Company).AleMembers;
                case "StateAleMemberInfos":
                    return (parentEntity as Company).StateAleMemberInfos;
                case "Employees":
                    return (parentEntity as Company).Employees;
                case "CoveredIndividuals":
                    return (parentEntity as Employee).CoveredIndividuals;
                default:
                    throw new ArgumentException(string.Format("Unknown child collection \"{0}\"", childCollectionName));
            }
        }

        /// <summary>
        /// The version is field 1 of the first VER line.
        /// </summary>
        public static string GetAufVersion(List<List<string>> lines)
        {
            Logger.Log("Retrieving AUF version...");
            var retv = getAufLineValue(lines, "VER", 1);
            Logger.Log("AUF version is {0}.", retv);
            return retv;
        }

        /// <summary>
        /// The vendor app is field 3 of the first VER line.
        /// </summary>
        public static string GetAufVendorApp(List<List<string>> lines)
        {
            Logger.Log("Retrieving AUF vendor app...");
            var retv = getAufLineValue(lines, "VER", 3);
            Logger.Log("AUF version is {0}.", retv);
            return retv;
        }

        /// <summary>
        /// Reads field 1 of the first DAT line. An empty result, from a missing line or field,
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static int GetAufYear(List<List<string>> lines)
        {
            Logger.Log("Retrieving AUF year...");
            var retv = Convert.ToInt32(getAufLineValue(lines, "DAT", 1));
            Logger.Log("AUF year is {0}.", retv);
            return retv;
        }

        public static AufInfo GetAufInfo(List<List<string>> lines)
        {
            // Scans the lines once per value, and throws just as GetAufYear does when the year
            // cannot be read.
            return new AufInfo(GetAufEin(lines), GetAufCompany(lines), GetAufVersion(lines), GetAufYear(lines), GetAufVendorApp(lines));
        }

        public static string GetAufCompany(List<List<string>> lines)
        {
            Logger.Log("Retrieving AUF company name...");
            var retv = getAufLineValue(lines, "CMP", 1);
            Logger.Log("AUF company name is {0}.", retv);
            return retv;
        }

        public static string GetAufEin(List<List<string>> lines)
        {
            Logger.Log("Retrieving AUF company EIN...");
            // The EIN is field 20 of the first CMP line; the company name is field 1 of the same
            // line.
            var retv = getAufLineValue(lines, "CMP", 20);
            Logger.Log("AUF EIN is {0}.", retv);
            return retv;
        }

        /// <summary>
        /// Only the first line of the given type is used. If that line is too short for the
        /// position, the result is empty even when a later line of the same type has the field, and
        /// no matching line also gives an empty string. Example: "VER" at position 3 on a
        /// three-field VER line returns "".
        /// </summary>
        private static string getAufLineValue(List<List<string>> lines, string lineType, int position)
        {
            foreach (var line in lines)
            {
                if (line.Count > 0 && lineType == line[0])
                {
                    if (line.Count < position + 1)
                        return "";
                    return line[position];
                }
            }
            return "";
        }

        #endregion

        #region Post import processing

        /// <summary>
        /// PreprocessAufLines runs before parsing and may change lineFields in place;
        /// PostProcessEmployees runs after the employees are sorted, just before ImportAuf returns.
        /// </summary>
        public abstract void PostProcessEmployees(string vendorCode, Company company);
        public abstract void PreprocessAufLines(List<List<string>> lineFields, string vendorCode);
        public abstract void FinalizeImport(Company company);

        /// <summary>
        /// Makes sure the employee's own covered-individual entry comes first in
        /// CoveredIndividuals. A new entry copies the SSN and name fields from the employee. An
        /// existing entry has its names refreshed but keeps its SSN, and is removed and reinserted
        /// at index 0.
        /// </summary>
        public static void SetupEmployeeSelfCoveredIndividual(Employee employee)
        {
            var cimpListSelf = employee.CoveredIndividuals.FirstOrDefault(employee.GetIsSelfCoveredIndividual);
            if (cimpListSelf == null)
            {
                // The creator's form name and year are set on it before CreateEntity calls it.
                SpecializedEntityCreator.MonikerFormName = "1095C";
                SpecializedEntityCreator.RunAsYear = _getYear(employee);

                cimpListSelf = (CoveredIndividual) CreateEntity("CoveredIndividual");
                cimpListSelf.Set("Ssn", employee.Get<string>("Ssn"));
                cimpListSelf.Set("FirstName", employee.Get<string>("FirstName"));
                cimpListSelf.Set("MiddleName", employee.Get<string>("MiddleName"));
                cimpListSelf.Set("LastName", employee.Get<string>("LastName"));
                cimpListSelf.Set("Suffix", employee.Get<string>("Suffix"));
                cimpListSelf.Set("IsEmployee", true);
            }
            else
            {
                cimpListSelf.Set("FirstName", employee.Get<string>("FirstName"));
                cimpListSelf.Set("MiddleName", employee.Get<string>("MiddleName"));
                cimpListSelf.Set("LastName", employee.Get<string>("LastName"));
                cimpListSelf.Set("Suffix", employee.Get<string>("Suffix"));
                cimpListSelf.Set("IsEmployee", true);

                employee.CoveredIndividuals.Remove(cimpListSelf);
            }
            employee.CoveredIndividuals.Insert(0, cimpListSelf);
        }

        /// <summary>
        /// Year wins when nonzero. Otherwise the four characters after ".Y" in the type's full name
        /// are parsed, so "Forms.Y2021.Employee" gives 2021.
        /// </summary>
        private static int _getYear(Employee employee)
        {
            var className = employee.GetType().FullName;
            if (Year != 0) return Year;
            else return Convert.ToInt32(className.Substring(className.IndexOf(".Y") + 2, 4));
        }

        /// <summary>
        /// For each covered individual, hyphens are stripped only for comparison, and an all-zero
        /// SSN is cleared. If an SSN then remains, any DOB is cleared, so at most one of the two is
        /// kept. Example: "000-00-0000" becomes empty and the DOB stays, while "123-45-6789" with a
        /// DOB keeps the SSN and loses the DOB.
        /// </summary>
        public static void NormalizeEmployeeSsnDobFields(Employee employee)
        {
            //Back stop empty and invalid SSN's to DOB mode
            foreach (var cimpList in employee.CoveredIndividuals)
            {
                var ssn = cimpList.Get<string>("Ssn").Replace("-", "");
                if (ssn.Replace("-", "") == "000000000")
                {
                    cimpList.Set("Ssn", "");
                    ssn = "";
                }

                if (cimpList.Get<string>("Dob") != "" && ssn != "")
                    cimpList.Set("Dob", "");
            }
        }

        /// <summary>
        /// True only when all four checks pass.
        /// </summary>
        private static bool isValidSsn(string ssn)
        {
            return isValidSsnStart(ssn) && isValidSsnRepeat(ssn) && isValidSsnSequential(ssn) && isValidSsnInvalidCharacter(ssn);
        }

        private static bool isValidSsnInvalidCharacter(string ssn)
        {
            // Accepts nine digits grouped 3-2-4, each hyphen between groups optional, so
            // "123-456789" also matches.
            return Regex.IsMatch(ssn, @"^[0-9]{3}\-?[0-9]{2}\-?[0-9]{4}$");
        }

        /// <summary>
        /// Rejects the four listed ascending and descending runs once hyphens are removed.
        /// </summary>
        private static bool isValidSsnSequential(string ssn)
        {
            var badSsns = new List<string>() {"123456789", "012345678", "987654321", "876543210"};
            var clean = ssn.Replace("-", "");
            return !badSsns.Contains(clean);
        }

        /// <summary>
        /// Rejects nine repeats of a single digit once hyphens are removed.
        /// </summary>
        private static bool isValidSsnRepeat(string ssn)
        {
            var badSsns = new List<string>()
            {
                "000000000",
                "111111111",
                "222222222",
                "333333333",
                "444444444",
                "555555555",
                "666666666",
                "777777777",
                "888888888",
                "999999999"
            };
            var clean = ssn.Replace("-", "");
            return !badSsns.Contains(clean);
        }

        /// <summary>
        /// Checks the raw string; the prefix comes before any hyphen, so the check works with or
        /// without them.
        /// </summary>
        private static bool isValidSsnStart(string ssn)
        {
            return !(ssn.StartsWith("000") || ssn.StartsWith("666"));
        }

        #endregion
    }
}
