using System;
using System.IO;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Information regarding the currently running collection task
    /// </summary>
    internal class CollectionTaskInfo
    {
        #region Instance Properties

        /// <summary>
        /// Unique Identifier of the current running collection task
        /// </summary>
        public Guid? CurrentTaskId { get; private set; }

        /// <summary>
        /// The workging folder used for staging.
        /// </summary>
        public string WorkingFolder { get; private set; }

        /// <summary>
        /// The Attachment folder used for staging.
        /// </summary>
        public string AttachmentFolder => Path.Combine(this.WorkingFolder, "attachments");

        #endregion

        #region Instance Methods

        /// <summary>
        /// Starts a new task, collecting up past state
        /// </summary>
        /// <param name="id">Unique Identifier for this task</param>
        /// <param name="workingFolder">The staging folder for this task</param>
        public void StartNewTask(Guid id, string workingFolder)
        {
            // An empty GUID is rejected because a null CurrentTaskId, not an empty one, is what
            // marks no running task.
            if (id == Guid.Empty)
            {
                throw new ArgumentException("'id' cannot be empty.", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(workingFolder))
            {
                throw new ArgumentException("'workingFolder' cannot be null or whitespace.", nameof(workingFolder));
            }

            // Both values are set only after both checks pass, so a rejected call leaves the
            // earlier task state untouched.
            this.CurrentTaskId = id;
            this.WorkingFolder = workingFolder;
        }

        /// <summary>
        /// Clears the current collection task
        /// </summary>
        public void Clear()
        {
            // WorkingFolder is kept, so AttachmentFolder still resolves to the last task's folder
            // after Clear.
            this.CurrentTaskId = null;
        }

        #endregion
    }
}
