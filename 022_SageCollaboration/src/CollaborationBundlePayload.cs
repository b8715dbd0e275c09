namespace Sage.Collaboration
{
    /// <summary>
    /// Container class for a bundled payload, stores the JSON of a changeset as a string
    /// together with the type of the payload.
    /// </summary>
    public class CollaborationBundlePayload
    {
        /// <summary>
        /// Constructor that sets the changeset JSON and the payload type.
        /// </summary>
        public CollaborationBundlePayload(string changeset, int payloadType)
        {
            this.Changeset = changeset;
            // Both values are fixed at construction; the private setters keep the pair consistent
            // once created.
            PayloadType = payloadType;
        }

        /// <summary>
        /// Get the type of the payload
        /// Used when inserting BundledPayload table
        /// </summary>
        public int PayloadType { get; private set; }
        /// <summary>
        /// Set/Get the Json string for the current Changeset to be uploaded/downloaded
        /// </summary>
        public string Changeset { get; private set; }
    }
}
