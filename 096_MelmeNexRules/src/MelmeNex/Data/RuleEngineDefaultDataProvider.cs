using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Rules;
using MelmeNex.Core;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using System.Data;
using MelmeNex.Security;
using Rule = MelmeNex.Rules.Rule;

namespace MelmeNex.Data
{
    ///  <summary>
    /// Provides data IO API to Rule Engine
    /// </summary>
    class RuleEngineDefaultDataProvider
    {

        #region Load UsageData method

        /// <summary>
        /// Returns Usage records saved in the database
        /// </summary>
        static internal IList<UsageRecord> LoadUsageData(ISQLDataAccess iSqlDataAccess)
        {
            // Both readers read every usage row for the current context and user; the current
            // context array supplies the context id at index 0 and the user id at index 1.
            List<UsageRecord> usageRecords = new List<UsageRecord>();

            // get advisor system context settings for current running instance.
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();

            //The usage data shouldn't be filtrated by time stamp, all the data should be read out
            var loadUsageDataParameters =
            new List<Parameter>
            {
                new Parameter{Name =":contextId",Value = context[0]},
                new Parameter{Name=":userId", Value=context[1]}
            };

            // The cast uses "as", so a result that is not an IDataReader gives null, and the Read
            // call inside the try then throws before the finally's null check can matter.
            IDataReader dataReader = iSqlDataAccess.Execute(MelmeNex.Rules.Resource.Sqlite_LoadUsageRecords,
                                                            loadUsageDataParameters, SqlExecutionType.ExecuteReader) as IDataReader;
           try
            {
                while (dataReader.Read())
                {
                    UsageRecord usageRecord = new UsageRecord();
                    // Guid.Parse throws a FormatException on a malformed stored value, which stops
                    // the whole load; rows already read are then lost with the list.
                    usageRecord.RuleGuid = System.Guid.Parse((dataReader["RuleGuid"]).ToString());
                    usageRecord.ExpressionGuid = System.Guid.Parse((dataReader["ExpressionGuid"]).ToString());
                    usageRecord.Value =System.Convert.ToString(dataReader["Value"]);
                    // Convert.ToInt32 turns a DBNull count into an exception, but a null reference
                    // into zero.
                    usageRecord.Count = System.Convert.ToInt32((dataReader["Count"]));

                    // A null Timestamp leaves the record's default timestamp in place instead of
                    // failing in GetDateTime.
                    if ((dataReader["Timestamp"]) != System.DBNull.Value)
                    {
                        // The column is read by its ordinal from UsageColumnDef, so the query's
                        // column order must match that enum.
                        usageRecord.Timestamp = dataReader.GetDateTime((int)UsageColumnDef.Timestamp);
                    }
                    usageRecords.Add(usageRecord);
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Dispose();
                }
            }
            return usageRecords;
        }

        /// <summary>
        /// Load Overall Frequency
        /// </summary>
        static internal FrequencyRecord LoadFrequencyRecord(ISQLDataAccess iSqlDataAccess, Guid ruleGuid, Guid exprGuid)
        {
            // Stays null when no row matches, so callers must handle a null frequency record.
            FrequencyRecord frqRecord = null;

            // get advisor system context settings for current running instance.
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();

            //The usage data shouldn't be filtrted by time stamp, all the data should be read out
            var loadOverallFrequencyParams =
            new List<Parameter>
            {
                new Parameter{Name =":contextId",Value = context[0]},
                new Parameter{Name=":userId", Value=context[1]},
                new Parameter{Name=":ruleGuid", Value = ruleGuid},
                new Parameter{Name=":type",Value= ExpressionUsageRecord.ExpressionUsageType.Frequency}
            };
            IDataReader dataReader = iSqlDataAccess.Execute(MelmeNex.Rules.Resource.Sqlite_LoadFrequencyRecord,
                                                            loadOverallFrequencyParams, SqlExecutionType.ExecuteReader) as IDataReader;
            try
            {
                // Each row replaces the previous record, so when several rows match, only the last
                // one is returned.
                while (dataReader.Read())
                {
                    frqRecord = new FrequencyRecord();

                    frqRecord.RuleGuid = System.Guid.Parse((dataReader["RuleGuid"]).ToString());
                    frqRecord.ExpressionGuid = System.Guid.Parse((dataReader["ExpressionGuid"]).ToString());

                    if ((dataReader["Timestamp"]) != System.DBNull.Value)
                    {
                        // The ordinal comes from FrequencyColumnDef, which must match the column
                        // order of the frequency query.
                        frqRecord.Timestamp = dataReader.GetDateTime((int)FrequencyColumnDef.Timestamp);
                    }
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Dispose();
                }
            }
            return frqRecord;
        }
        #endregion

        #region Save
        /// <summary>
        /// Delete all the usage records for selected context and user.
        /// </summary>
        internal static void DeleteAllContext(ISQLDataAccess iSQLDataAccess)
        {
            string deleteSql = MelmeNex.Rules.Resource.Sqlite_DeleteUsageContext;

            // get advisor system context settings for current running instance.
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();

            // Removes every usage row for the current context and user, whatever rule or
            // expression it belongs to.
            iSQLDataAccess.Execute(deleteSql,
                   new List<Parameter>
                  {
                      new Parameter {Name = ":contextId", Value = context[0]},
                      new Parameter{Name=":userId", Value=context[1]}
                  },
                SqlExecutionType.ExecuteNonQuery);
        }

        /// <summary>
        /// Delete only the provided expressions from the database.
        /// User contextID and UserID fields are kept into account.
        /// </summary>
        /// <param name="dirtyRecords">Expressions that need to be deleted</param>
        /// <param name="iSQLDataAccess"></param>
        /// <returns>Number of rows that are deleted</returns>
        internal static int DeleteDirtyRecords(IList<UsageRecord> dirtyRecords, ISQLDataAccess iSQLDataAccess)
        {
            // The statement is built as text, but every value goes in as a bound parameter and
            // only "?" placeholders are appended.
            StringBuilder sb = new StringBuilder("DELETE FROM AdvisorUsageData ");

            // The placeholders are positional, so the context and user parameters must stay first
            // and in this order to line up with the two leading "?" marks.
            List<Parameter> whereClauseParameters = new List<Parameter>
                 {
                     new Parameter {Name = ":contextId", Value = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0]},
                     new Parameter{Name=":userId", Value=AdvisorSystem.Instance.Configuration.GetCurrentContext()[1]}
                 };

            sb.Append(@"WHERE  contextId = ? AND userID= ? AND ExpressionGuid in (");

            // Append in clause to where the list of expressions to delete clause
            string paramNamePrefix = "id"; //mandatory if you want to bypass restriction of sql parameter with spaces
            // Gives each expression parameter a distinct name, id0, id1 and so on, for example
            // three dirty records give id0, id1 and id2.
            int cnt = 0;
            foreach (var expr in dirtyRecords)
            {
                sb.Append("?,");
                Parameter param = new Parameter { Name = paramNamePrefix + cnt++, Value = expr.ExpressionGuid };
                whereClauseParameters.Add(param);
            }

            //delete the last coma
            sb.Remove(sb.Length - 1, 1);
            sb.Append(")");

            var sql = sb.ToString();

            object _recordsDeleted = iSQLDataAccess.Execute(sql, whereClauseParameters,
                                   SqlExecutionType.ExecuteNonQuery);

            // The unboxing cast requires the data layer to return a boxed int for ExecuteNonQuery;
            // any other boxed numeric type throws InvalidCastException.
            return (int)_recordsDeleted;
        }

        /// <summary>
        /// Saves new values in to the database
        /// </summary>
        /// <param name="iSQLDataAccess"></param>
        /// <param name="usageRecords"></param>
        internal static void Save(ISQLDataAccess iSQLDataAccess, IList<UsageRecord> usageRecords)
        {
            string insertSql = MelmeNex.Rules.Resource.Sqlite_InsertUsageContext;

            // Each record is inserted with its own statement and no enclosing transaction, so a
            // failure partway leaves the earlier rows saved.
            foreach (UsageRecord ur in usageRecords)
            {
                //database insertion
                List<Parameter> storeUsageRecordParams =
                new List<Parameter>
                {
                    new Parameter{Name =":ruleGuid",Value = ur.RuleGuid},
                    new Parameter{Name =":contextId",Value = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0]},
                    new Parameter{Name=":userId",Value=AdvisorSystem.Instance.Configuration.GetCurrentContext()[1]},
                    new Parameter{Name =":expGuid",Value = ur.ExpressionGuid},
                    new Parameter{Name=":val", Value = ur.Value},
                    new Parameter{Name=":count",Value =ur.Count},
                    new Parameter{Name=":time",Value = ur.Timestamp},
                    new Parameter{Name=":counter", Value = 1}
                };

                // Whether a duplicate key adds to the count or replaces the row depends on the
                // insert script and the :counter value of 1.
                iSQLDataAccess.Execute(insertSql, storeUsageRecordParams, SqlExecutionType.ExecuteNonQuery);
            }
        }

        /// <summary>
        /// Save the Frequency Record to the database
        /// </summary>
        static internal void Save(ISQLDataAccess iSQLDataAccess, FrequencyRecord frqRecord)
        {
            string insertSql = MelmeNex.Rules.Resource.Sqlite_InsertFrequencyRecord;

            //database insertion
            List<Parameter> storeFreqRecordParams =
            new List<Parameter>
            {
                new Parameter{Name =":ruleGuid",Value = frqRecord.RuleGuid},
                new Parameter{Name =":contextId",Value = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0]},
                new Parameter{Name=":userId",Value=AdvisorSystem.Instance.Configuration.GetCurrentContext()[1]},
                new Parameter{Name =":expGuid",Value = frqRecord.ExpressionGuid},
                new Parameter{Name=":type", Value = frqRecord.Type},
                new Parameter{Name=":time", Value = frqRecord.Timestamp},
                new Parameter{Name=":counter", Value =1}
            };

            // The frequency record must not be null; its fields are dereferenced while the
            // parameters are built.
            iSQLDataAccess.Execute(insertSql, storeFreqRecordParams, SqlExecutionType.ExecuteNonQuery);
        }
        #endregion

        #region UpdateFromXml
        /// <summary>
        /// This function is used to update the database with the rule store information specified in XML file
        /// </summary>
        /// <param name="iSQLDataAccess"></param>
        static internal RuleStore UpdateDBFromSource(ISQLDataAccess iSQLDataAccess)
        {
            // Use the default rule path and file name
            string ruleXmlPath = Path.GetFullPath(AdvisorSystem.Instance.Configuration.GetValue("System", "XmlRuleStoreFilePath"));
            // These configuration keys point to the static rule file; dynamic rules use a fixed
            // file name in the same folder.
            string xmlFileName = AdvisorSystem.Instance.Configuration.GetValue("System", "XmlRuleStoreFileName");
            return UpdateDBFromSource_Internal(iSQLDataAccess, ruleXmlPath, xmlFileName,false);
        }

        static internal RuleStore UpdateDynamicDBFromSource(ISQLDataAccess iSQLDataAccess)
        {
            AdvisorTraceSource.Instance.TraceInfo("Start trying to import DYNAMIC rules from  an xml file");
            // Use the default rule path and file name
            string ruleXmlPath = Path.GetFullPath(AdvisorSystem.Instance.Configuration.GetValue("System", "XmlRuleStoreFilePath"));
            string xmlFileName = "AdvisorDynamicRuleStore.xml";  //For dynamic rules testing will always be provided as AdvisorDynamicRuleStore.xml
            // With the dynamic flag set, the file is copied but neither imported nor deleted, so
            // the database fallback supplies the returned store.
            RuleStore ruleStore = UpdateDBFromSource_Internal(iSQLDataAccess, ruleXmlPath, xmlFileName,true);
            AdvisorTraceSource.Instance.TraceInfo("Completed import of DYNAMIC rules from an xml file");
            return ruleStore;
        }

        /// <summary>
        /// This function is used to update the database with the rule store information specified in XML file
        /// </summary>
        /// <param name="iSQLDataAccess"></param>
        /// <param name="ruleXmlPath">The path the the rule store Xml file</param>
        /// <param name="xmlFileName">The name of the rule store XML file</param>
        /// <param name="isDynamicRules">Flag to determine if these are dynamic rules</param>
        static private RuleStore UpdateDBFromSource_Internal(ISQLDataAccess iSQLDataAccess, string ruleXmlPath, string xmlFileName, bool isDynamicRules)
        {
            AdvisorTraceSource.Instance.TraceInfo("Trying to import rules from xml file");
            string ProductIdentification = AdvisorSystem.Instance.Configuration.GetValue("System", "ProductIdentification");
            //copying the file under the temp folder
            string ruleTempFileName = Path.Combine(Path.GetTempPath(), "GenericAdvisor", ProductIdentification, xmlFileName);
            RuleStore _ruleStore = null;
            string xmlFileFullName = Path.Combine(ruleXmlPath, xmlFileName);
            AdvisorTraceSource.Instance.TraceDebug(
                string.Format("The import file full name is: {0} . A temp file will be copied as: {1} .", xmlFileFullName, ruleTempFileName)
                );
            // Any read-only file, missing file or handled IO failure leaves _ruleStore null, which
            // makes the method fall back to the database below.
            if (!string.IsNullOrEmpty(xmlFileFullName))
            {
                if (File.Exists(xmlFileFullName))
                {

                    // Don't allow reading a read-only file since it can't be deleted afterwards.
                    FileAttributes attributes = File.GetAttributes(xmlFileFullName);
                    // A read-only source could not be deleted after import, so it is skipped and
                    // never loaded.
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        AdvisorTraceSource.Instance.TraceError(string.Format("RuleStore file {0} is set to read-only and can not be loaded into Advisor. Will try to load rulestore from database", xmlFileFullName));
                    }
                    else
                    {
                        try
                        {
                            //Increasing speed of opening by not loading xml rule file if it hasn't been updated since our last load.
                            //or at least not until we're done with it by deleting the original xml file.


                            //delete previous xml file copy.
                            try
                            {
                                //A greater case could be that someone tried to run multiple instances where they are competing their deleting/Copying actions.
                                //this could lead to a scenario where they delete it because they both think its outdated. or where one is already deleted by the other by the time they delete.
                                //prevented by surrounding with try-catch

                                if (File.Exists(ruleTempFileName))
                                    File.Delete(ruleTempFileName);
                            }
                            catch (UnauthorizedAccessException exDelete)
                            {
                                // GetAttributes can throw in turn if the temp file vanished in the
                                // meantime; that exception escapes the inner catch and is taken by
                                // the outer handlers.
                                FileAttributes tempAttributes = File.GetAttributes(ruleTempFileName);
                                if ((tempAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    AdvisorTraceSource.Instance.TraceDebug(
                                    string.Format("Could not remove {0}. File is read-only.", ruleTempFileName));
                                }
                                else
                                {
                                    AdvisorTraceSource.Instance.TraceDebug(
                                    string.Format("Advisor Rules not updated. Could not remove or copy the temp rule file {0}. /n{1}", ruleTempFileName, exDelete.Message.ToString()));
                                }
                            }

                            try
                            {
                                // IF the folder doesn't exist, then create it.
                                Directory.CreateDirectory(Path.GetDirectoryName(ruleTempFileName));
                                // CreateDirectory succeeds when the folder already exists. If the
                                // directory check fails, no copy is made, and the FileStream below
                                // then fails with an IOException.
                                if (Directory.Exists(Path.GetDirectoryName(ruleTempFileName)))
                                {
                                    // Copy does not overwrite, so if the earlier delete failed it
                                    // throws an IOException and the import falls back to the
                                    // database.
                                    File.Copy(xmlFileFullName, ruleTempFileName);

                                }
                                else
                                {
                                    AdvisorTraceSource.Instance.TraceDebug(
                                    string.Format("Advisor Rules not updated. Could not create directory for file {0}.", ruleTempFileName));
                                }
                            }
                            catch (UnauthorizedAccessException exCopy)
                            {
                                AdvisorTraceSource.Instance.TraceDebug(
                                    string.Format("Advisor Rules not updated. Could not copy the temp rule file {0}. \n   {1}", ruleTempFileName, exCopy.Message.ToString()));
                                // Rethrowing sends the failure to the outer
                                // UnauthorizedAccessException handler, which skips the import.
                                throw; //rethrow to the outter catch. 
                            }

                            //Open the copy of the file while we seriously consider updating the main DB.
                            using (FileStream fs = new FileStream(ruleTempFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                            {
                                if (!isDynamicRules)
                                {
                                    AdvisorTraceSource.Instance.TraceDebug("Advisor Rules xml found. Proceeding to update the DB.");
                                    // A null result here, from an incompatible version, also leads
                                    // to the database fallback.
                                    _ruleStore = UpdateDBFromSource(fs, iSQLDataAccess);
                                }
                            }

                            //if the source file has been updated, and the copy file has been loaded then go ahead and delete it so we're not loading it every time.
                            {
                                FileInfo f1 = new FileInfo(xmlFileFullName);
                                FileInfo f2 = new FileInfo(ruleTempFileName);
                                // The source file is deleted only when the copy was loaded and
                                // still matches it in write time and length. File.Copy keeps the
                                // write time, so an unchanged source always matches.
                                if (_ruleStore != null && f1.LastWriteTime == f2.LastWriteTime && f1.Length == f2.Length) //DateIsFresh for temporary file.
                                {
                                    //Successfully updated database and completed a loading process. Time to delete the backup copy.
                                    AdvisorTraceSource.Instance.TraceInfo(string.Format("Successfully loaded new rules from xml....Will now delete original xml at {0}", xmlFileFullName));

                                    //part of 32200: delete the original xml file at on client machine. 
                                    File.Delete(xmlFileFullName);
                                }
                                // The temp copy is always removed after a pass, so the next run
                                // copies afresh.
                                File.Delete(ruleTempFileName);
                            }

                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            FileAttributes tempAttributes = File.Exists(ruleTempFileName) ? File.GetAttributes(ruleTempFileName) : FileAttributes.Normal;
                            if ((tempAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                AdvisorTraceSource.Instance.TraceDebug(
                                string.Format("File {0} is read-only.", ruleTempFileName));
                            }

                            // The format string never uses argument {0}; only the message is
                            // shown.
                            AdvisorTraceSource.Instance.TraceDebug(
                                string.Format("Error on the rule file due to the following.\n   {1}", ruleTempFileName, ex.Message)
                                );
                        }
                        catch (IOException ex)
                        {
                            AdvisorTraceSource.Instance.TraceDebug(
                                string.Format("IOException updating rules during creation of temp rule file {0}. \n   {1}", ruleTempFileName, ex.ToString()));
                        }
                    }
                }
            }

            //for those not in xml rule store mode. they might be in advisor rule db mode.
            if (_ruleStore == null)
            {
                AdvisorTraceSource.Instance.TraceDebug("Import of rules failed. Proceeding to load rules from the DB.");
                _ruleStore = LoadRulesFromDB(iSQLDataAccess); //load the latest rules from the database.
            }

            return _ruleStore;
        }

        static internal RuleStore UpdateDBFromSource(FileStream fs, ISQLDataAccess iSQLDataAccess)
        {
            try
            {
                XmlDocument rawXml = new XmlDocument();
                // A null resolver stops the XmlDocument from fetching external DTDs or entities.
                rawXml.XmlResolver = null;
                rawXml.Load(fs);
                // SaveRuleStore will save all the rules read from the xml
                // to database
                SaveRuleStore(iSQLDataAccess, rawXml);
                // works for now 
                RuleStore newRuleStore = LoadRulesFromDB(iSQLDataAccess);

                AdvisorTraceSource.Instance.TraceInfo(
                string.Format("{0}: UpdateDBFromSource(): {1} rules read from source.", "RuleStore", newRuleStore.Rules.Count));

                return newRuleStore;
            }
            catch (IncompatibleVersionException)
            {
            }

            // Null signals an incompatible rule file; the caller treats it as a failed import.
            return null;
        }

        static internal void SaveRuleStore(ISQLDataAccess iSQLDataAccess, XmlDocument rawXml)
        {
            XPathNavigator rootRuleXmlRaw = rawXml.CreateNavigator();
            rootRuleXmlRaw.MoveToRoot();
            // The navigator expects the document element, then its first child, then the first
            // rule; the do-while then visits each sibling. A file whose first level holds no
            // element throws on OuterXml or on deserialization.
            rootRuleXmlRaw.MoveToFirstChild();  // <xml>
            rootRuleXmlRaw.MoveToFirstChild();  // <RuleStore> (Not serialized)
            rootRuleXmlRaw.MoveToFirstChild();  // <Rules> 

            var rules = new List<KeyValuePair<Rule, XmlNode>>();
            do
            {
                XmlDocument ruleXmlDoc = new XmlDocument();
                // Each rule is reparsed on its own so it can be deserialized and stored without
                // the surrounding store.
                ruleXmlDoc.LoadXml(rootRuleXmlRaw.OuterXml);

                XmlAttribute xsi = ruleXmlDoc.CreateAttribute("xmlns:xsi");
                xsi.Value = "http://www.w3.org/2001/XMLSchema-instance";
                // The xsi and xsd namespace declarations are added to each rule fragment, since
                // they are not carried over when a rule is taken out of its store.
                ruleXmlDoc.FirstChild.Attributes.Append(xsi);
                XmlAttribute xsd = ruleXmlDoc.CreateAttribute("xmlns:xsd");
                xsd.Value = "http://www.w3.org/2001/XMLSchema";
                ruleXmlDoc.FirstChild.Attributes.Append(xsd);

                XmlSerializer ruleSerializer = new XmlSerializer(typeof(Rule));
                XmlNodeReader xnr = new XmlNodeReader(ruleXmlDoc.FirstChild);

                Rule rule = (Rule)(ruleSerializer.Deserialize(xnr));

                rules.Add(new KeyValuePair<Rule, XmlNode>(rule, ruleXmlDoc.FirstChild));

            } while (rootRuleXmlRaw.MoveToNext());

            // Every rule is read before the existing rules are deleted, so an XML load error or
            // an IncompatibleVersionException leaves the stored rules in place.
            DeleteRulesFromDB(iSQLDataAccess);
            foreach (KeyValuePair<Rule, XmlNode> rule in rules)
                SaveRule(iSQLDataAccess, rule.Key, rule.Value);
        }

        internal static void SaveRule(ISQLDataAccess iSQLDataAccess, Rule AdvisorRule, XmlNode rawXmlNode)
        {
            // Don't know if we need this in SQLite, can't find a method of persist it as with old XmlDataProvider
            XmlSerializer ruleStoreSerializer = new XmlSerializer(typeof(Rule));
            List<Parameter> parameters = new List<Parameter>();
            string insertSql = MelmeNex.Rules.Resource.Sqlite_InsertRules;

            // Validation runs on the raw node before IsCorrupt is checked; corrupt rules are
            // dropped here and never reach the database.
            AdvisorRule.Validate(rawXmlNode);

            // If rule is corrupt, don't bother saving it, its not going to execute.
            if (AdvisorRule.IsCorrupt)
                return;

            AdvisorRule.Ratify();

            // Convert the Rule rawXmlNode string of salvaged rule to Base64 encoded string
            string b64xml = "";
            UTF8Encoding utf8encoding = new UTF8Encoding();
            // The XML is stored as Base64 of its UTF-8 bytes; LoadRulesFromDB reverses exactly
            // this encoding.
            b64xml = Convert.ToBase64String(utf8encoding.GetBytes(rawXmlNode.OuterXml.ToString()));

            int metaDataFieldCount = AdvisorRule.MetaDataFields.Count;

            // Clear sql parameters from previous save
            parameters.Clear();
            // Add parameters for current save
            parameters.Add(new Parameter() { Name = "Guid", Value = AdvisorRule.GUID });
            parameters.Add(new Parameter() { Name = "StartDate", Value = AdvisorRule.StartDate });
            parameters.Add(new Parameter() { Name = "EndDate", Value = AdvisorRule.EndDate });
            parameters.Add(new Parameter() { Name = "RuleData", Value = b64xml });

            iSQLDataAccess.Execute(insertSql, parameters, SqlExecutionType.ExecuteNonQuery);
        }
        #endregion

        #region LoadFromDB
        internal static RuleStore LoadRulesFromDB(ISQLDataAccess iSQLDataAccess)
        {
            // Load rule store from source database
            string loadRulesScript = MelmeNex.Rules.Resource.Sqlite_LoadRules;
            RuleStore ruleStore = new RuleStore();

            // Get the signature key before trying to load.
            RuleSignature.SetSignatureKey(AdvisorSystem.Instance.GetSignatureKey());
            XmlSerializer ruleSerializer = new XmlSerializer(typeof(Rule));

            using (IDataReader reader = iSQLDataAccess.Execute(loadRulesScript, new List<Parameter> { }, SqlExecutionType.ExecuteReader) as IDataReader)
            {
                while (reader.Read())
                {
                    //We have to base64 decode the xmlString
                    byte[] b64 = Convert.FromBase64String(reader.GetString(0));
                    string xmlString = Encoding.UTF8.GetString(b64);
                    //Load it
                    LoadIntoWrkRuleStore(xmlString, ruleStore, ruleSerializer);
                }
            }

            AdvisorTraceSource.Instance.TraceInfo(string.Format("{0}: {1}: {2} rules read from database.", "class RuleEngineDefaultDataProvider", "LoadRulesFromDB()", ruleStore.Rules.Count));
            return ruleStore;
        }
        internal static RuleStore LoadRulesFromBuffer(string buffer)
        {
            // Load rule store from buffer
            RuleStore ruleStore = new RuleStore();

            // Get the signature key before trying to load.
            RuleSignature.SetSignatureKey(AdvisorSystem.Instance.GetSignatureKey());
            XmlSerializer ruleSerializer = new XmlSerializer(typeof(Rule));

            //Now we need to tokenize this a little bit, we need each of the rule nodes.
            string noPreamble = buffer.Remove(0, 40); //remove the preamble string

            StringReader stringReader = new StringReader(noPreamble);
            XPathDocument xmldoc = new XPathDocument(stringReader);

            XPathNavigator xmlnav = xmldoc.CreateNavigator();

            XPathNodeIterator xpi = xmlnav.Select("/RuleStore/Rules/Rule");

            // Count is read before iterating; MoveNext on each pass then advances to rule i.
            for (int i = 0; i < xpi.Count; i++)
            {
                xpi.MoveNext();
                string ruleString = xpi.Current.OuterXml;
                LoadIntoWrkRuleStore(ruleString, ruleStore, ruleSerializer);
            }

            AdvisorTraceSource.Instance.TraceInfo(string.Format("{0}: {1}: {2} rules read.", "class RuleEngineDefaultDataProvider", "LoadRulesFromBuffer()", ruleStore.Rules.Count));
            return ruleStore;

        }

        private static void LoadIntoWrkRuleStore( string xmlString, RuleStore ruleStore, System.Xml.Serialization.XmlSerializer serializer ) 
        {

            using (StringReader sr = new StringReader(xmlString))
            {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.XmlResolver = null;
                    // The document is parsed separately only to give Validate the root node; the
                    // serializer reads the same text from its own reader.
                    doc.LoadXml(xmlString);

                    System.Xml.XmlNode root = doc.FirstChild;

                    Rule wrkRule = (Rule)(serializer.Deserialize(sr));

                    wrkRule.Validate(root);

                   // Corrupt rules are left out of the store without any trace.
                   if (!wrkRule.IsCorrupt)
                   {
                    ruleStore.Rules.Add(wrkRule);
                   }
            }
        }

        static internal void DeleteRulesFromDB(ISQLDataAccess iSQLDataAccess)
        {
            string deleteSql = MelmeNex.Rules.Resource.Sqlite_DeleteRules;
            iSQLDataAccess.Execute(deleteSql, new List<Parameter> { }, SqlExecutionType.ExecuteNonQuery);

            return;
        }
        #endregion
    }
}
