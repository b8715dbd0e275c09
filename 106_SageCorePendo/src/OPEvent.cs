/*
 * Describes one interaction or guide request for the worker. It captures the worker's session, a
 * module/feature key and a UTC timestamp, and may carry the guide arguments it came from. It turns
 * all of this into the page URL the worker loads, built from the worker's host, user and account.
 */
using System;
using System.Text;

namespace Sage.Core.Pendo
{
    public class OPEvent
    {
        internal static OPEvent Create(OPWorker worker, string module, string feature = "", string cid = "")
        {
            return new OPEvent(worker, module, feature, cid);
        }

        internal static OPEvent Create(OPWorker worker, OPGuideEventArgs args)
        {
            return new OPEvent(worker, args);
        }

        public string Key { get; }

        public string Module { get; }
        public string Feature { get; }

        public DateTime DateTime { get; }

        OPTracking Tracking { get; } = new OPTracking();

        public string CId { get; }

        public string Session { get; }

        public OPEvent AddTracking(OPTrack track)
        {
            Tracking.Add(track.Id, track);
            return this;
        }

        OPEvent(OPWorker worker, string module, string feature = "", string cid = "")
        {
            Session = worker.Session;
            // The key is "module+feature", or only the module when feature.Something() is false,
            // which is the same form guide event arguments use.
            Key = OPGuideEventArgs.CreateKey(module, feature);
            Module = module;
            Feature = feature;
            CId = cid;
            DateTime = DateTime.UtcNow;
        }

        OPEvent(OPWorker worker, OPGuideEventArgs guide) : this(worker, guide.Module, guide.Feature, guide.CId) { Guide = guide; }

        internal bool IsValid { get { return Module.Something(); } }

        internal OPGuideEventArgs Guide { get; }

        internal bool IsGuideRequest { get { return Guide?.IsGuideRequest ?? false; } }


        /// <summary>
        /// Needs an event built from guide arguments, because Guide is null for events created from
        /// a module and feature alone.
        /// </summary>
        internal OPGuideEventArgs UpdateGuideUrl(OPWorker worker)
        {
            return Guide.UpdateUrl(CreateUrl(worker));
        }

        /// <summary>
        /// For module "Sales" with no feature the fragment ends "#Sales//", while feature "Invoice"
        /// gives "#Sales/Invoice/". Tracking entries are appended straight after that fragment.
        /// </summary>
        internal Uri CreateUrl(OPWorker worker)
        {
            var output = new StringBuilder(worker.AppMirrorHost + "/v1/page/?");
            // The API key goes into the URL only when the worker is in debug mode.
            if (worker.IsDebug) output.Append("apiKey=" + Uri.EscapeDataString(worker.Account.ApiKey) + "&");
            output.Append(worker.User.ToString()).Append("&").Append(worker.Account.ToString());
            if (IsGuideRequest) output.Append(string.Format("&__QUATATRA__={0}", Guide.IsQUATATRA)).Append("&pendo=" + Guide.Id);
            output.Append("#" + Uri.EscapeDataString(Module) + "/");
            if (Feature.Something())
            {
                output.Append(Uri.EscapeDataString(Feature) + "/");
            }
            else
            {
                output.Append("/");
            }
            if (Tracking.Count != 0) output.Append(Tracking.ToString());
            return new Uri(output.ToString());
        }
    }
}
