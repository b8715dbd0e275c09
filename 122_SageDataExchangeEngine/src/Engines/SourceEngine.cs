using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine.Engines
{
    /// <summary>Reads an application's data out into packages.</summary>
    public class SourceEngine
    {
        private readonly DataExchangeCoreEngine _core;

        public SourceEngine(DataExchangeCoreEngine core)
        {
            _core = core;
        }

        /// <summary>Every list the application adapter offers for the dataset, into the package.</summary>
        [EngineJob(JobType.Data)]
        public void Export(IAppAdapter appAdapter, EnginePackage package, string dataset = null)
        {
            using (package)
            {
                package.Manifest.Dataset = dataset;
                var context = new DataContext(dataset);
                foreach (DataQuery query in appAdapter.GetQueries())
                {
                    using (IDataReader reader = query.Run(context, null))
                    {
                        ObjectSchema schema = reader.GetSchema();
                        var rows = new List<JObject>();
                        while (reader.Read())
                        {
                            object[] values = reader.GetValues();
                            var row = new JObject();
                            for (int i = 0; i < schema.Properties.Length; i++)
                                row[schema.Properties[i].Name] = values[i] == null ? JValue.CreateNull() : JToken.FromObject(values[i]);
                            rows.Add(row);
                        }
                        package.Add(Describe(schema), rows);
                        Trace.TraceInformation("Exported {0} {1}.", rows.Count, schema.Name);
                    }
                }
            }
        }

        /// <summary>
        /// An empty package for the dataset: the manifest naming this engine, with the lists of the
        /// application adapter (when one is given) and no data.
        /// </summary>
        [EngineJob(JobType.Data)]
        public void Build(EnginePackage package, string dataset = null, IAppAdapter appAdapter = null)
        {
            using (package)
            {
                package.Manifest.Dataset = dataset;
                if (appAdapter == null)
                    return;
                foreach (VerbType verb in appAdapter.GetVerbs())
                    package.Add(Describe(verb.Schema), Enumerable.Empty<JObject>());
            }
        }

        private static PackageResource Describe(ObjectSchema schema)
        {
            return new PackageResource
            {
                Name = schema.Name,
                Key = schema.Key == null ? null : schema.Key.Name,
                Properties = schema.Properties.Select(p => p.Name).ToList(),
            };
        }
    }
}
