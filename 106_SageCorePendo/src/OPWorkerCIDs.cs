/*
 * Maps lowercased event keys to CIds so guide arguments for the same module and feature can
 * recover the CId.
 */
namespace Sage.Core.Pendo
{
    internal class OPWorkerCIDs : OPDictionary<string, string>
    {
        public void Register(OPEvent evt)
        {
            if (evt.CId.Something()) Add(evt.Key, evt.CId);
        }

        public void UnRegister(OPGuideEventArgs args)
        {
            // The base Remove needs the key already passed through CreateKey.
            Remove(CreateKey(args.Key));
        }

        public OPGuideEventArgs SyncWith(OPGuideEventArgs args)
        {
            string value;
            if (TryGetValue(CreateKey(args.Key), out value))
            {
                args.CId = value;
            }
            return args;
        }
}
}
