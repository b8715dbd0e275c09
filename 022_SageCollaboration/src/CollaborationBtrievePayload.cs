namespace Sage.Collaboration
{
    /// <summary>
    /// Container class for a btrieve payload, stores the JSON Payload as a string
    /// converted to/from a btrieve domain payload object. 
    /// This is used to indivually serialize/deserialize btrieve payloads from the
    /// database.
    /// </summary>
    public class CollaborationBtrievePayload
    {
        /// <summary>
        /// Base constructor sets the operation to Insert so that we can initialize
        /// position and key (otherwise they don't initialize).
        /// </summary>
        public CollaborationBtrievePayload()
        {
            // Insert is set first so the defaults below apply to a payload built for
            // deserialization; -1 marks position and key as unset.
            Operation = BtrieveOperation.Insert;
            Position = -1;
            Key = -1;
        }

        /// <summary>
        /// Constructor for btrieve domain payloads
        /// </summary>
        public CollaborationBtrievePayload(string record, BtrieveOperation operation, string tableName, long position, short key = -1)
        {
            Record = record;
            Operation = operation;
            TableName = tableName;
            Position = position;
            // Key defaults to -1 when the caller omits it, matching the unset value used by the
            // parameterless constructor.
            Key = key;
        }

        /// <summary>
        /// Set/Get the operation type for the domain payload, uses the BtrieveOperation enum
        /// to specify the type of operation (as opposed to an int).
        /// </summary>
        public BtrieveOperation Operation { get; set; }

        /// <summary>
        /// Set/Get the table name for the domain payload
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Set/Get the position for the domain payload
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// Set/Get the key for the domain payload
        /// </summary>
        public short Key { get; set; }

        /// <summary>
        /// Set/Get the JSON record data for the domain payload
        /// </summary>
        public string Record { get; set; }
    }
}
