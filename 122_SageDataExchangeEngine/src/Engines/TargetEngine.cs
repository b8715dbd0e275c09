using System;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine.Engines
{
    /// <summary>Writes data into an application.</summary>
    public class TargetEngine
    {
        private readonly DataExchangeCoreEngine _core;

        public TargetEngine(DataExchangeCoreEngine core)
        {
            _core = core;
        }

        /// <summary>
        /// Each object of the package goes to the application adapter's verb for its resource (the
        /// verb whose schema has the resource's name), into the dataset given or the package's own.
        /// </summary>
        [EngineJob(JobType.Data)]
        public void Import(IAppAdapter appAdapter, EnginePackage package, string dataset = null)
        {
            using (package)
            {
                var context = new VerbDataContext(dataset ?? package.Manifest.Dataset);
                VerbType[] verbs = appAdapter.GetVerbs();
                foreach (PackageResource resource in package.Manifest.Resources)
                {
                    VerbType verb = verbs.FirstOrDefault(v => string.Equals(v.Schema.Name, resource.Name, StringComparison.OrdinalIgnoreCase));
                    if (verb == null)
                        throw new ApplicationCodeException(string.Format("The application adapter takes no '{0}'.", resource.Name), "ResourceNotSupported");
                    int count = 0;
                    foreach (var item in package.GetObjects(resource.Name))
                    {
                        verb.ApplyVerb(context, item.ToString(Formatting.None));
                        count++;
                    }
                    Trace.TraceInformation("Imported {0} {1}.", count, resource.Name);
                }
            }
        }
    }
}
