/*
 * Declares the operations a ticket controller offers to a ticket form: loading, navigating,
 * creating, saving and deleting tickets, mapping control properties to named entity properties,
 * attachments and reports. The controller is IDisposable, so whoever creates it must dispose it.
 * Mappings come in two-way, one-way and SDE families, each with its own bulk pull or push calls.
 * SuspendBinding is documented to be called before bulk pushes or pulls and ResumeBinding after
 * them. Changes are announced through OnControllerUpdate, and state is read through IsAdded,
 * IsChanged and CurrentTicket.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Reports;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Reports;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;


namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>
    /// Methods relating to new controller implementation for tickets
    /// </summary>
    public interface ITicketController : IDisposable
    {
        ArrayList BuildReportList();
        void RunReport(ReportID reportId);

        bool DoesEntityExist();
        void SetValuesAtStarting(string ID, IDParameterType parameterType);

        /// <summary>
        /// The three overloads differ in whether a ValidateAndPushEvent or a ValidatingComponent is
        /// supplied. The one-way and SDE families below repeat only the plain and component forms
        /// and have no event form.
        /// </summary>
        ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName);
        ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName, ValidateAndPushEvent pushEvent);
        ControlBinding AddControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName);
        ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, string propertyName);
        ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName);
        ControlBinding AddSDEControlMapping(object ctrl, string ctrlProperty, string propertyName);
        ControlBinding AddSDEControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName);
        void AddComboBoxDataSourceBinding(ComboBox ctrl, string propertyName);
        void PullDataFromAllBoundObjects();
        /// <summary>
        /// No one-way push exists to match this call, which fits one-way mappings having only the
        /// pull at the next step.
        /// </summary>
        void PushDataFromAllControls();
        void PullDataFromOneWayBoundObjects();
        void PullSDEDataFromBoundObjects();
        void PushSDEDataFromControls();
        Control GetBoundControl(string propertyName);

        /// <summary>
        /// Suspend binding interchange. Call before pushing or pulling
        /// all values together to reduce field level validation
        /// </summary>
        void SuspendBinding();

        /// <summary>
        /// Resume binding to allow two-way communication
        /// </summary>
        void ResumeBinding();    

        /// <summary>
        /// Ticket notes that are added to the ticket
        /// </summary>
        string CurrentNote { get; set; }

        Guid EntityGuid { get; }
        PermissionType EntityPermission { get; }

        bool IsAdded { get; }

        bool IsChanged { get; }

        bool CanAttach { get; }

        event ControllerUpdate OnControllerUpdate;

        bool CanGoNext();

        bool CanGoPrevious();

        void Next();

        void Previous();

        void NewEntity();

        void DeleteEntity(string windowText);

        bool SaveEntity(string windowText, bool getConfirmation, bool rejectChanges);

        /// <summary>
        /// Tickets load either by Guid or by ticket number. GetGuidFromTicketNumber exposes the
        /// number-to-Guid lookup on its own.
        /// </summary>
        void LoadEntity(Guid entityID);

        void LoadEntity(string ticketNumber);

        Guid GetGuidFromTicketNumber(string ticketNumber);

        Ticket CurrentTicket { get; }

        bool UseSaveStickyValues { get; set; }

        void SaveSticklyLocal();

        bool IsFakeReloadNeeded { get; set; }

        void OpenAddAttachmentsForm(AttachmentItemType itemType, Guid itemGuid, PermissionType permissionType);

        void OpenAttachment(AttachmentItemType itemType, Guid itemGuid, string fileName, PermissionType permissionType);

        AttachmentList BuildAttachmentList(Guid EntityID);

        void DeleteAttachmentBundle(Guid EntityID);

    }
}
