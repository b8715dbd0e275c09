using System.Collections.Generic;
using System.IO;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Collaboration
{
    using Common;

    /// <summary>
    /// Class to hold the changeset file data.
    /// </summary>
    public class Changeset<T>
    {
        /// <summary>
        /// One serializer per changeset instance; both the JSON constructor and the write path use
        /// it.
        /// </summary>
        private JsonDotNetSerializer serializer = new JsonDotNetSerializer();

        #region Constructor

        public Changeset()
        {
            Content = new List<T>();
        }

        /// <summary>
        /// Construct changesets from json string
        /// </summary>
        /// <param name="jsonInput"></param>
        public Changeset(string jsonInput)
        {
            // The JSON must describe a list of T; a JSON null leaves Content null, and IsEmpty and
            // Add would then throw.
            Content = (List<T>)serializer.Deserialize(jsonInput, typeof(List<T>));
        }

        #endregion

        #region Members

        public bool IsEmpty
        {
            // Requires Content to be non-null; a changeset built from JSON or assigned through the
            // setter may not satisfy this.
            get { return Content.Count == 0; }
        }

        /// <summary>
        /// The changeset data
        /// </summary>
        public List<T> Content { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Encapsulated Method to add DomainPayload to Changeset's list
        /// </summary>
        /// <param name="change"></param>
        public void Add(T change)
        {
            Content.Add(change);
        }

        /// <summary>
        /// Conver Changetset to JsonString.
        /// Used to upload clientchanges.
        /// </summary>
        /// <returns>Json of current object</returns>
        public string ContentAsJsonString()
        {
            return serializer.Serialize(Content);
        }

        /// <summary>
        /// Helper method for the GenerateChangeset class.
        /// Converts changeset object into JSON and writes to a file.
        /// </summary>
        /// <param name="filepath">Filepath to write changeset</param>
        public void GenerateChangesetFile(string filepath)
        {
            string changesContent = ContentAsJsonString();

            // Overwrites any existing file at filepath; the content is the JSON of the list only,
            // with no wrapper.
            File.WriteAllText(filepath, changesContent);
        }

        /// <summary>
        /// Read Changeset JSON from file.
        /// Used to consume serverchanges.
        /// </summary>
        /// <param name="fileName">Name of the file that json is read from</param>
        /// <returns></returns>
        public static Changeset<T2> ReadChangesetFile<T2>(string fileName)
        {
            Changeset<T2> changeset = new Changeset<T2>();

            // Any read or parse failure is logged and turned into a null return, so callers must
            // check for null rather than catch.
            try
            {
                var jsonContent = File.ReadAllText(fileName);
                changeset = new Changeset<T2>(jsonContent);
            }
            catch (System.Exception e)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Error, e.Message);
                // Null signals failure, which keeps it distinct from an empty changeset read from
                // a file holding an empty list.
                changeset = null;
            }

            return changeset;
        }

        #endregion
    }
}
