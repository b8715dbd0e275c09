using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Legacy
{
    /// <summary>
    /// The kinds of change the application manager (AM) of the native program is told about.
    /// </summary>
    public enum AMNotificationType
    {
        AMInsert = 0,
        AMUpdate = 1,
        AMDelete = 2,
    }

    /// <summary>
    /// What a change notification carries: the record's keys and the batch it was part of.
    /// </summary>
    public class LegacyChangeNotificationData
    {
        public LegacyChangeNotificationData(KeyInfoBase idKey, Guid guidKey, BatchSequence status)
        {
            IDKey = idKey;
            GuidKey = guidKey;
            Status = status;
        }

        public KeyInfoBase IDKey { get; private set; }

        public Guid GuidKey { get; private set; }

        public BatchSequence Status { get; private set; }
    }

    public class LegacyChangeNotificationEventArgs : EventArgs
    {
        public LegacyChangeNotificationEventArgs(Type entityType, AMNotificationType type, LegacyChangeNotificationData data)
        {
            EntityType = entityType;
            Type = type;
            Data = data;
        }

        public Type EntityType { get; private set; }

        public AMNotificationType Type { get; private set; }

        public LegacyChangeNotificationData Data { get; private set; }
    }

    public delegate void LegacyChangeNotificationEventHandler(object sender, LegacyChangeNotificationEventArgs e);

    /// <summary>
    /// Carries record changes between the business layer and the native program's application
    /// manager. A change made here is posted to the AM (TransmitAMNotification); when the AM
    /// broadcasts it back (ReceiveAMNotification, through the host bridge), the handlers registered
    /// for the entity type are called, so that the program's other windows and lists reload.
    /// </summary>
    public class EventDispatcher
    {
        private static readonly EventDispatcher s_instance = new EventDispatcher();

        private readonly object m_lock = new object();
        private readonly Dictionary<Type, LegacyChangeNotificationEventHandler> m_handlers = new Dictionary<Type, LegacyChangeNotificationEventHandler>();
        private readonly Dictionary<int, LegacyChangeNotificationEventArgs> m_posted = new Dictionary<int, LegacyChangeNotificationEventArgs>();
        private int m_lastPosted;

        public static EventDispatcher Instance
        {
            get { return s_instance; }
        }

        /// <summary>Raised when the native program reports that the cloud drive is ready.</summary>
        public event EventHandler SageDriveReady;

        public void AddNotificationHandler(LegacyChangeNotificationEventHandler handler, Type entityType)
        {
            lock (m_lock)
            {
                LegacyChangeNotificationEventHandler current;
                m_handlers.TryGetValue(entityType, out current);
                m_handlers[entityType] = (LegacyChangeNotificationEventHandler)Delegate.Combine(current, handler);
            }
        }

        public void RemoveNotificationHandler(LegacyChangeNotificationEventHandler handler, Type entityType)
        {
            lock (m_lock)
            {
                LegacyChangeNotificationEventHandler current;
                if (m_handlers.TryGetValue(entityType, out current))
                {
                    current = (LegacyChangeNotificationEventHandler)Delegate.Remove(current, handler);
                    if (current == null)
                    {
                        m_handlers.Remove(entityType);
                    }
                    else
                    {
                        m_handlers[entityType] = current;
                    }
                }
            }
        }

        /// <summary>
        /// Posts a change of a record to the application manager and returns the number under which
        /// it was posted; the AM hands that number back in ReceiveAMNotification.
        /// </summary>
        public int TransmitAMNotification(Type entityType, AMNotificationType type, KeyInfoBase idKey, KeyInfo<Guid> guidKey)
        {
            if (!LegacyNotificationsEnabled)
            {
                return 0;
            }
            Guid guid = guidKey != null ? guidKey.Key : Guid.Empty;
            LegacyChangeNotificationEventArgs args = new LegacyChangeNotificationEventArgs(entityType, type,
                new LegacyChangeNotificationData(idKey, guid, BatchSequence.None));
            lock (m_lock)
            {
                m_lastPosted++;
                m_posted[m_lastPosted] = args;
                return m_lastPosted;
            }
        }

        /// <summary>
        /// The AM broadcasts a posted change back: wParam is the kind of change, lParam the number
        /// it was posted under. The handlers registered for its entity type are called.
        /// </summary>
        /// <summary>
        /// While false, changes are not posted to the application manager (a wizard that makes many
        /// records at once turns this off).
        /// </summary>
        public bool LegacyNotificationsEnabled { get; set; } = true;

        /// <summary>While false, changes the application manager hands back call no handlers.</summary>
        public bool ManagedNotificationsEnabled { get; set; } = true;

        public void ReceiveAMNotification(uint wParam, int lParam)
        {
            if (!ManagedNotificationsEnabled)
            {
                return;
            }
            LegacyChangeNotificationEventArgs args;
            LegacyChangeNotificationEventHandler handlers = null;
            lock (m_lock)
            {
                if (!m_posted.TryGetValue(lParam, out args))
                {
                    return;
                }
                m_posted.Remove(lParam);
                m_handlers.TryGetValue(args.EntityType, out handlers);
            }
            if (handlers != null)
            {
                handlers(this, new LegacyChangeNotificationEventArgs(args.EntityType, (AMNotificationType)wParam, args.Data));
            }
        }

        /// <summary>
        /// A change notification without a posted record (a message code of the native program):
        /// the pending posts are dropped once the program reports a general change.
        /// </summary>
        public void ReceiveChangeNotification(uint messageCode)
        {
            lock (m_lock)
            {
                m_posted.Clear();
            }
        }

        /// <summary>The native program closes the company: the business layer closes it too.</summary>
        public void CloseCompany()
        {
            CompanyContext.Instance.CloseCompany();
        }

        public void RaiseSageDriveReady()
        {
            EventHandler handler = SageDriveReady;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
