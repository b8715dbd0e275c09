/*
 * Turns a window handle into a WindowIdent tree. A top-level Win32 window gets a single record
 * from the Win32 provider. A child window gets the merged field records from its parent walk plus
 * a record for its top-level ancestor, and CreateWindowIdentifications links them into idents. The
 * provider and the settings are set up lazily, and both are locked by the first GetWin32Provider
 * call; after that, SetWin32Provider and SetIdGenerationSettings throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.WindowMonitor.Types;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.ResourceIdentityProvider
{
    public class WinIdentificationGenerator : IWinIdGeneratorSettingsInterface
    {
        private Win32IdentificationProvider m_w32IdProvider;

        private bool m_classLocked = false;
        private IdGenerationSettings m_curSettings;

        /// <summary>
        /// Identifies only top-level windows; a child handle returns null.
        /// </summary>
        public IWindowIdent GetWinIdentification(IntPtr hwnd)
        {
            WindowIdent wIdent = null;
            WinEntityRole[] entityRoles = null;

            WinEntity wEnt = WinEntity.MakeWinEntity(hwnd);

            if (wEnt != null)
            {
                if ((bool)wEnt.IsTopWindow)
                {
                    if (wEnt.WindowTechnology == Techkind.Win32)
                    {
                        entityRoles = new WinEntityRole[1];
                        entityRoles[0] = GetWin32Provider().GetTopWindowIdentification(((WinEntity32)wEnt));
                    }

                    wIdent = CreateWindowIdentifications(entityRoles, null);
                }
            }

            return wIdent;
        }

        /// <summary>
        /// A top-level window gets a lone top record. For a child, the field records and the
        /// top-level record are built separately and then joined. A top-level WPF window is
        /// refused.
        /// </summary>
        public IWindowIdent GetFocusWinIdentification(IntPtr hwnd)
        {
            WindowIdent wIdent = null;

            WinEntity wEnt = WinEntity.MakeWinEntity(hwnd);
            WinEntity focWEnt = null;

            WinEntityRole[] entityRoles = null;

            if (wEnt != null)
            {
                if ((bool)wEnt.IsTopWindow && wEnt.WindowTechnology == Techkind.Wpf)
                {
                    throw new NotSupportedException(this.GetType().Name + "==> Only win32 windows are supported.");
                }

                focWEnt = wEnt;
            }

            if (focWEnt == null)
            {
                throw new InvalidOperationException(this.GetType().Name + "==> No focus window available.");
            }

            if ((bool)focWEnt.IsTopWindow)
            {
                if (focWEnt.WindowTechnology == Techkind.Win32)
                {
                    entityRoles = new WinEntityRole[1];
                    entityRoles[0] = GetWin32Provider().GetTopWindowIdentification(((WinEntity32)focWEnt));
                }

                wIdent = CreateWindowIdentifications(entityRoles, null);
            }
            else
            {
                WinEntityRole topEntRole = null;

                if (focWEnt.WindowTechnology == Techkind.Win32)
                {
                    // Create identifications
                    entityRoles = GetWin32Provider().GetFieldWindowIdentification(((WinEntity32)focWEnt));

                    WinEntity focTopWEnt = focWEnt.GetTopWindowEntity();

                    topEntRole = GetWin32Provider().GetTopWindowIdentification(((WinEntity32)focTopWEnt));
                }

                wIdent = CreateWindowIdentifications(entityRoles, topEntRole);
            }

            return wIdent;
        }

        /// <summary>
        /// Makes a top ident from the top role, with no parent, and then one child ident per
        /// non-composite record, each pointing at that top ident. Without a composite, the first
        /// child is returned. With one, the last composite record seen becomes the returned ident
        /// and holds all the children. A null array returns null, and an empty array throws
        /// ArgumentOutOfRangeException at childIds[0].
        /// </summary>
        internal WindowIdent CreateWindowIdentifications(WinEntityRole[] entityRoles, WinEntityRole topMostEntityRole)
        {
            WindowIdent wIdent = null;

            if (entityRoles != null)
            {
                
                WindowIdent wTopId = null;

                if (topMostEntityRole != null)
                {
                    IMonitorBuilderInfo topWinMonBldrInfo = MonitorBulder.FromEntityRole(topMostEntityRole);

                    // Ids are trimmed because the WindowIdent constructor rejects a leading or
                    // trailing space; MonitorBulder throws for any non-Win32 record.
                    wTopId = new WindowIdent(topMostEntityRole.Entity.Key, topMostEntityRole.WinId.Trim(), null, null, topWinMonBldrInfo);
                }

                WinEntityRole winCompositeParent = null;
                List<WindowIdent> childIds = new List<WindowIdent>();

                for (int i = 0; i < entityRoles.Count(); i++)
                {
                    WinEntityRole curEntRole = entityRoles[i];

                    if (!curEntRole.IsCompositeParent)
                    {
                        IMonitorBuilderInfo childMonBldrInfo = MonitorBulder.FromEntityRole(curEntRole);

                        WindowIdent wChildId = new WindowIdent(curEntRole.Entity.Key, curEntRole.WinId.Trim(), wTopId, null, childMonBldrInfo);

                        childIds.Add(wChildId);
                    }
                    else
                    {
                        winCompositeParent = curEntRole;
                    }
                }

                if (winCompositeParent == null)
                {
                    wIdent = childIds[0];
                }
                else
                {
                    IMonitorBuilderInfo compMonBldrInfo = MonitorBulder.FromEntityRole(winCompositeParent);

                    WindowIdent wCompId = new WindowIdent(winCompositeParent.Entity.Key, winCompositeParent.WinId.Trim(), wTopId, childIds.ToArray(), compMonBldrInfo);

                    wIdent = wCompId;
                }
            }

            return wIdent;
        }

        /// <summary>
        /// Must run before the first GetWin32Provider call.
        /// </summary>
        public void SetWin32Provider(Win32IdentificationProvider win32IdentificationProvider)
        {
            if (m_classLocked)
            {
                throw new InvalidOperationException("Cannot update provider.");
            }

            if (win32IdentificationProvider == null)
            {
                throw new ArgumentNullException("win32IdentificationProvider");
            }

            m_w32IdProvider = win32IdentificationProvider;
        }

        /// <summary>
        /// Creates the default provider if none was set. On the first call only, it hands the
        /// provider the current settings and then locks, so later calls to SetIdGenerationSettings
        /// cannot reach the provider.
        /// </summary>
        public Win32IdentificationProvider GetWin32Provider()
        {
            if (m_w32IdProvider == null)
            {
                m_w32IdProvider = new Win32IdentificationProvider();
            }

            if (!m_classLocked)
            {
                m_w32IdProvider.CurSettings = this.GetIdGenerationSettings();
            }

            m_classLocked = true;

            return m_w32IdProvider;
        }

        /// <summary>
        /// A null setting, including a null passed to SetIdGenerationSettings, is replaced by the
        /// defaults here.
        /// </summary>
        protected IdGenerationSettings GetIdGenerationSettings()
        {
            if (m_curSettings == null)
            {
                this.m_curSettings = GetDefaultIdGenerationSettings();
            }

            return m_curSettings;
        }
        
        public void SetIdGenerationSettings(IdGenerationSettings settings)
        {
            if (m_classLocked)
            {
                throw new InvalidOperationException(this.GetType().Name + ": Generation Settings Locked. Cannot be changed. ");
            }
            
            this.m_curSettings = settings;
        }

        /// <summary>
        /// With the defaults, a root's merged id covers at most four records, the parts are joined
        /// with no delimiter because (char)0 disables it, and the order runs from the field up to
        /// its ancestors.
        /// </summary>
        public virtual IdGenerationSettings GetDefaultIdGenerationSettings()
        {
            IdGenerationSettings settings = new IdGenerationSettings();
            settings.IdGenerationHierarchyDepth = 4;
            settings.IdHierarchyDelimiter = (char)0;
            settings.GenerateIdBottomToTop = true;

            return settings;
        }
    }

    /// <summary>
    /// Plain mutable fields; the provider holds the same object, so changes made to it after
    /// locking still take effect.
    /// </summary>
    public class IdGenerationSettings
    {
        public int IdGenerationHierarchyDepth;
        public char IdHierarchyDelimiter;
        public bool GenerateIdBottomToTop;
    }

}
