/*
 * Presents one captured document as a grid row whose status text, tooltip, action label and
 * editability all come from StatusOfTrans. Every getter re-reads that one field and caches
 * nothing, so setting StatusOfTrans is enough to move the row to a new state. Labels are looked up
 * through ProductFunctions.Instance, mostly under the "NET_AIDocCapture" group. A second group of
 * properties holds the result, validation messages, feedback and posting outcome for work done
 * outside the grid.
 */
using Privolia.UI.Controls.GridView;
using System;
using System.Collections.Generic;
using System.Text;
using Privolia.AIDocCapture.Model;
using Privolia.AIDocCapture.Interfaces;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// The implementation of IActionStatus, define the properties used in data binding and state transitions
    /// </summary>
    public class AIDocReviewLine : IActionStatus
    {
        public Guid OrchestrationId { get; set; }
        public bool ToPost { get; set; }
        public string Type { get; set; }
        public DateTime? UploadDate { get; set; }
        public string FileName { get; set; }
        public string Source { get; set; }
        /// <summary>
        /// Defaults to NONE, the enum's first member, so a new line shows an empty status and
        /// tooltip and offers only the Delete action.
        /// </summary>
        public TransStatus StatusOfTrans { get; set; }

        /// <summary>
        /// True only while PROCESSING, which is also the one state where IsDeleteActionAvailable is
        /// false.
        /// </summary>
        public bool NoAction
        {
            get
            {
                return StatusOfTrans == TransStatus.PROCESSING;
            }
        }
        #region Getter operations to drive 

        public string StatusString
        {
            get
            {
                // NONE, InProgress and PendingDeletion have no case here and fall through to the
                // empty string.
                switch (this.StatusOfTrans)
                {
                    case TransStatus.NEEDREVIEW:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_NEEDREVIEW");
                    case TransStatus.PROCESSING:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_PROCESSING");
                    // Posted and ready-to-post labels come from dedicated ProductFunctions methods
                    // instead of the keyed lookup used for the other states.
                    case TransStatus.POSTED:
                        return ProductFunctions.Instance.GetPostedString();
                    case TransStatus.READYTOPOST:
                        return ProductFunctions.Instance.GetReadyToPostString();
                    case TransStatus.ERROR:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_ERROR");
                    case TransStatus.NOACCESS:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "UPGRADE_REQUIRED");
                    default:
                        return string.Empty;
                }
            }
        }
        public string StatusToolTip
        {
            get
            {
                switch (this.StatusOfTrans)
                {
                    case TransStatus.READYTOPOST:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_READYTOPOST_TOOLTIP");
                    case TransStatus.NEEDREVIEW:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_NEEDREVIEW_TOOLTIP");
                    case TransStatus.PROCESSING:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_PROCESSING_TOOLTIP");
                    case TransStatus.POSTED:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_POSTED_TOOLTIP");
                    case TransStatus.ERROR:
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "STATUS_ERROR_TOOLTIP");
                    case TransStatus.NOACCESS:
                        // For NOACCESS the tooltip uses the "CN_UNAVAILABLE" key, while the status
                        // label uses "UPGRADE_REQUIRED".
                        return ProductFunctions.Instance.GetString("NET_AIDocCapture", "CN_UNAVAILABLE");
                    default:
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// The order of the tests sets precedence. POSTED also passes the delete test but shows
        /// Lookup, because that test comes first. ERROR matches neither earlier test, so it gets
        /// the Delete label. PROCESSING matches none of the tests and gets an empty string.
        /// </summary>
        public string Action
        {
            get
            {
                if (IsLookupActionAvailable)
                {
                    return ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_LOOKUP");
                }
                else if (this.IsReviewActionAvailable)
                {
                    return ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_REVIEW");
                }
                else if (this.IsDeleteActionAvailable)
                {
                    return ProductFunctions.Instance.GetString("NET_AIDocCapture", "ACTION_DELETE");
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only a READYTOPOST line lets the user change its ToPost check box.
        /// </summary>
        public bool IsCheckToPostReadOnly
        {
            get
            {
                return (this.StatusOfTrans != TransStatus.READYTOPOST);
            }
        }
        public bool IsReviewActionAvailable
        {
            get
            {
                return ((StatusOfTrans == TransStatus.NEEDREVIEW) || (StatusOfTrans == TransStatus.READYTOPOST)
                    || (StatusOfTrans == TransStatus.NOACCESS));
            }
        }
        /// <summary>
        /// True for every state except PROCESSING, including POSTED and ERROR.
        /// </summary>
        public bool IsDeleteActionAvailable
        {
            get
            {
                return (StatusOfTrans != TransStatus.PROCESSING);
            }
        }
        public bool IsLookupActionAvailable
        {
            get
            {
                return (StatusOfTrans == TransStatus.POSTED);
            }
        }
        #endregion

        #region for non-grid based operations 

        /// <summary>
        /// Filled and read by code outside the grid; none of the getters above read these values.
        /// </summary>
        public AIDoc_Result AIDocTransaction { get; set; }
        public List<string> ValidationMessage { get; set; }
        public bool Posted { get; set; }
        public AIDoc_Feedback Feedback { get; set; }
        public string PostingError { get; set; } // used to store the posting error message
        public Guid ProductTransKey { get; set; }
        #endregion

        #region enumerated values
        public enum TransStatus
        {
            NONE,
            PROCESSING,
            NEEDREVIEW,
            READYTOPOST,
            POSTED,
            NOACCESS,
            ERROR,
            // the states 090 gives a line while the program posts it and while it waits to be deleted
            InProgress,
            PendingDeletion
        }
        #endregion
    }
}
