/*
 * Builds the identity records for a native window. A top-level window gets one root record, named
 * by a custom window message or else by its title. A child control gets records gathered while
 * walking up its parent chain. Each level's role, field id, pattern adapter and value reader are
 * filled in through overridable Host_ hooks that fall back to built-in mappings. The walk is
 * bounded by the IdGenerationSettings in CurSettings, and the collected records are then merged
 * into composite ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelmeNex.Shared;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MelmeNex.Shared.Logging;
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.ResourceIdentityProvider
{
    /// <summary>
    /// Every query step and hook is virtual, so a subclass passed to
    /// WinIdentificationGenerator.SetWin32Provider can replace any part of the naming.
    /// </summary>
    public class Win32IdentificationProvider : IWinIdentificationProvider
    {
        #region IWinIdentificationProvider Members

        /// <summary>
        /// Depth, delimiter and direction for id building;
        /// WinIdentificationGenerator.GetWin32Provider assigns it before first use, and field
        /// identification dereferences it, so it must not be null there.
        /// </summary>
        protected internal IdGenerationSettings CurSettings;


        /// <summary>
        /// Prefers the id the window reports itself and falls back to its text when that is empty;
        /// role, pattern and reader are all "?" and the record is marked as root.
        /// </summary>
        public virtual WinEntityRole GetTopWindowIdentification(WinEntity32 w32entity)
        {
            string id = QueryWindowForName(w32entity);

            if (string.IsNullOrEmpty(id))
            {
                id = GetTopWindowDefaultId(w32entity); ;
            }

            WinEntityRole entRole = new WinEntityRole(w32entity, "?", id, "?", "?");
            entRole.IsRoot = true;

            return entRole;

        }

        /// <summary>
        /// Walks from the given child up through its parents and records one role for each level
        /// whose role is known. It stops before the top-level ancestor, at a non-Win32 parent, or
        /// when the level budget runs out, and then merges the list into ids.
        /// </summary>
        public virtual WinEntityRole[] GetFieldWindowIdentification(WinEntity32 w32entity)
        {
            List<WinEntityRole> entityRoles = new List<WinEntityRole>(this.CurSettings.IdGenerationHierarchyDepth);

            int idGenDepth = 0;

            // The top-level ancestor is the stop mark: the walk ends once a parent equals it, so
            // the top window never becomes a field record.
            IntPtr topHwnd = Win32Internal.GetTopmostWindow(w32entity.Hwnd);

            WinEntity32 curEnt32 = w32entity;

            // Maximum IdGenerationDepthExtent coming down from leaf
            for (; idGenDepth < this.CurSettings.IdGenerationHierarchyDepth; idGenDepth++)
            {
                // Level budget example with depth 4: counter values 0 through 3 allow at most four
                // windows. After a composite the counter is set to 0 and the loop increment lifts
                // it to 1, so the composite is followed by up to three more ancestors.
                string roleName = QueryWindowForRole(curEnt32); 

                // Empty and "?" roles add no record, but the level still counts toward the budget.
                if (! string.IsNullOrEmpty(roleName) && string.Compare(roleName, WindowRoles.UNKNOWN) != 0)
                {
                    // Composite status is decided before the record is built so it can be stored
                    // on the record and also reset the budget below.
                    bool isComposite = this.CompositeFieldVerification(curEnt32, roleName, entityRoles);
                    string ctrlId = string.Empty;

                    ctrlId = QueryWindowForFieldId(curEnt32);

                    // The pattern depends on the role, and the value reader depends on both, so
                    // this order is required.
                    string pattern = QueryWindowForPattern(curEnt32, roleName);
                    string valueReader = QueryWindowForValueReader(curEnt32, roleName, pattern);
                    
                    WinEntityRole entRole = new WinEntityRole(curEnt32, roleName, ctrlId, pattern, valueReader);
                    entRole.IsCompositeParent = isComposite;

                    // Only the first recorded role, the one nearest the starting window, becomes
                    // the root.
                    if (entityRoles.Count == 0)
                    {
                        entRole.IsRoot = true;
                    }
                    
                    entityRoles.Add(entRole);

                    // A composite restarts the level budget, so ancestors up to the depth setting
                    // above it are still collected for its merged id.
                    if (entityRoles.Count == 0 || isComposite)
                    {
                        //Reset depth counter.
                        idGenDepth = 0;
                    }
                }

                IntPtr hwndParent = Win32Internal.GetParent(curEnt32.Hwnd);

                if (hwndParent == topHwnd)
                {
                    break;
                }

                // MakeWinEntity gives a WinEntityWpf for a WPF parent, which the as-cast turns
                // into null, ending the walk.
                curEnt32 = WinEntity.MakeWinEntity(hwndParent) as WinEntity32;

                if (curEnt32 == null)
                {
                    break;
                }
            }

            // Only root and composite records come out of the merge; the other records contribute
            // just their ids.
            List<WinEntityRole> generatedRoleNames = GenerateRootFieldIdFromEntityRoles(entityRoles);

            return generatedRoleNames.ToArray();
        }

        #endregion

        /// <summary>
        /// Asks the window for its own id in two SendMessage calls with the same message id. With
        /// wParam 1 the result is taken as the id length in UTF-16 characters; with wParam 2 a
        /// buffer is passed for the window to fill. Any exception is logged and the id stays empty,
        /// which sends the caller to the window text.
        /// </summary>
        protected virtual string QueryWindowForName(WinEntity32 w32entity)
        {
            string id = string.Empty;

            try
            {
                IntPtr idRetLength = Win32Internal.SendMessage(w32entity.Hwnd, MsgMonitorCustomWindowMessageTypes.GetRegisteredWindowMessage(), (IntPtr)1, new IntPtr(0));

                if (idRetLength.ToInt32() > 0)
                {
                    int length = idRetLength.ToInt32();
                    // Two bytes per character plus a two-byte terminator; a length of 5 gives 12
                    // bytes.
                    int stringBytesAllocated = (length * 2) + 2;

                    IntPtr pIdName = Marshal.AllocHGlobal(stringBytesAllocated);
                    // The last two bytes are zeroed first so PtrToStringUni finds an end even when
                    // the window writes exactly length characters and no terminator.
                    Marshal.WriteByte(pIdName, stringBytesAllocated - 2, 0x00);
                    Marshal.WriteByte(pIdName, stringBytesAllocated - 1, 0x00);

                    idRetLength = Win32Internal.SendMessage(w32entity.Hwnd, MsgMonitorCustomWindowMessageTypes.GetRegisteredWindowMessage(), (IntPtr)2, pIdName);

                    // A zero or negative result from the second call leaves the id empty.
                    if (idRetLength.ToInt32() > 0)
                    {
                        id = Marshal.PtrToStringUni(pIdName);
                    }

                    Marshal.FreeHGlobal(pIdName);
                }
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError(string.Format("Exception in {0}, Querying widow to get name. Exception: {1}", this.GetType().Name, ex.Message));
            }

            return id;
        }

        /// <summary>
        /// Fallback id for a top-level window that does not answer the query: its window text.
        /// </summary>
        protected virtual string GetTopWindowDefaultId(WinEntity32 w32entity)
        {
            return Win32Internal.ReturnWindowText(w32entity.Hwnd);
        }

        /// <summary>
        /// Host_PreSetRole can force a role; only an empty or "?" result moves on to the
        /// accessibility lookup, whose answer Host_PostSetRole may then adjust.
        /// </summary>
        protected virtual string QueryWindowForRole(WinEntity32 w32entity)
        {
            string roleName = this.Host_PreSetRole(w32entity);

            if (string.IsNullOrEmpty(roleName) || string.Compare(roleName, WindowRoles.UNKNOWN.ToString()) == 0)
            {
                roleName = w32entity.GetRoleViaAccessibility(w32entity.Hwnd);

                roleName = this.Host_PostSetRole(w32entity, roleName);
            }

            return roleName;
        }

        /// <summary>
        /// The default "?" means no preset, so the accessibility path runs.
        /// </summary>
        protected virtual string Host_PreSetRole(WinEntity32 w32entity)
        {
            return WindowRoles.UNKNOWN;
        }

        protected virtual string Host_PostSetRole(WinEntity32 w32entity, string roleName)
        {
            return roleName;
        }

        /// <summary>
        /// Follows the same pre and post hook scheme as roles, except that here only an empty
        /// preset counts as none.
        /// </summary>
        protected virtual string QueryWindowForFieldId(WinEntity32 w32entity)
        {

            string curFieldname = this.Host_PreSetFieldId(w32entity);

            if (string.IsNullOrEmpty(curFieldname))
            {
                curFieldname = w32entity.GetFieldsWindowId(w32entity);

                curFieldname = this.Host_PostSetfieldId(w32entity, curFieldname);
            }

            return curFieldname;
        }

        protected virtual string Host_PreSetFieldId(WinEntity32 w32entity)
        {
            return string.Empty;
        }

        protected virtual string Host_PostSetfieldId(WinEntity32 w32entity, string curFieldname)
        {
            return curFieldname;
        }

        /// <summary>
        /// A preset other than empty or "?" is kept. Otherwise each known role maps to the pattern
        /// of the same name, and any other role, DEFAULT_CONTROL included, gives "?".
        /// </summary>
        protected virtual string QueryWindowForPattern(WinEntity32 w32entity, string role)
        {
            string patternPlugin = this.Host_PreSetPattern(w32entity, role);

            if (string.IsNullOrEmpty(patternPlugin) || string.Compare(patternPlugin, WindowPatterns.UNKNOWN) == 0)
            {
                switch (role)
                {
                    case WindowRoles.TEXTBOX:
                        patternPlugin = WindowPatterns.TEXTBOX;
                        break;

                    case WindowRoles.COMBOBOX:
                        patternPlugin = WindowPatterns.COMBOBOX;
                        break;

                    case WindowRoles.CHECKBOX:
                        patternPlugin = WindowPatterns.CHECKBOX;
                        break;

                    case WindowRoles.LISTBOX:
                        patternPlugin = WindowPatterns.LISTBOX;
                        break;

                    default:
                        patternPlugin = WindowPatterns.UNKNOWN;
                        break;
                }
            }

            return patternPlugin;
        }

        protected virtual string Host_PreSetPattern(WinEntity32 w32entity, string role)
        {
            return WindowPatterns.UNKNOWN;
        }

        /// <summary>
        /// Only an empty preset falls through to the mapping, so a preset of "?" is kept as is.
        /// TEXTBOX has no case of its own and gets the GENERIC reader; the "?" pattern gets the "?"
        /// reader.
        /// </summary>
        protected virtual string QueryWindowForValueReader(WinEntity32 w32entity, string role, string pattern)
        {
            string valueRdr = this.Host_PreSetvalueReader(w32entity, role, pattern);

            if (string.IsNullOrEmpty(valueRdr))
            {
                switch (pattern)
                {
                    case WindowPatterns.COMBOBOX:
                        valueRdr = ValueReaderKind.COMBOBOX_RDR;
                        break;

                    case WindowPatterns.CHECKBOX:
                        valueRdr = ValueReaderKind.TOGGLE_RDR;
                        break;

                    case WindowPatterns.LISTBOX:
                        valueRdr = ValueReaderKind.LISTBOX_RDR;
                        break;

                    case WindowPatterns.UNKNOWN:
                        valueRdr = ValueReaderKind.UNKNOWN_RDR;
                        break;

                    default:
                        valueRdr = ValueReaderKind.DEFAULT_RDR; // Generic Value Reader
                        break;

                }
            }

            return valueRdr;
        }

        protected virtual string Host_PreSetvalueReader(WinEntity32 w32entity, string role, string pattern)
        {
            return string.Empty;
        }

        /// <summary>
        /// By default only a COMBOBOX role is composite; a composite restarts the walk budget and
        /// gets its own merged id.
        /// </summary>
        protected virtual bool CompositeFieldVerification(WinEntity32 w32entity, string roleName, List<WinEntityRole> entityRoles)
        {
            bool isComposite = false;

            switch (roleName)
            {
                case WindowRoles.COMBOBOX:
                    isComposite = true;
                    break;
                default:
                    break;
            }

            return isComposite;
        }

        /// <summary>
        /// Builds one merged record for each root or composite record by joining its WinId with
        /// those of the records after it, which sit higher in the parent chain. Example with depth
        /// 4 and delimiter '/', for ids 1001, cbo, panel with the root at 0: bottom-to-top gives
        /// "1001/cbo/panel" and top-to-bottom gives "panel/cbo/1001". A composite at index 1 gives
        /// "cbo/panel". With the default delimiter (char)0 the parts are joined with nothing,
        /// giving "1001cbopanel".
        /// </summary>
        protected virtual List<WinEntityRole> GenerateRootFieldIdFromEntityRoles(List<WinEntityRole> entityRoles)
        {
            StringBuilder sbNameBuilder = new StringBuilder(32);
            
            List<WinEntityRole> generatedEntityRoles = new List<WinEntityRole>(this.CurSettings.IdGenerationHierarchyDepth);

            for (int idNameIndex = 0; idNameIndex < entityRoles.Count(); idNameIndex++)
            {
                if (entityRoles[idNameIndex].IsRoot || entityRoles[idNameIndex].IsCompositeParent)
                {
                    // One builder is reused for all records, so it is cleared before each merged
                    // id.
                    sbNameBuilder.Clear();

                    int matchBitIndex;

                    // The index is capped by the depth setting itself, not by depth plus the start
                    // index. With depth 4 and a composite at index 3, only that role's own id is
                    // used; a role at or beyond the depth still gets its own id.
                    for (matchBitIndex = idNameIndex; 
                         matchBitIndex < Math.Max(this.CurSettings.IdGenerationHierarchyDepth, idNameIndex + 1) && matchBitIndex < entityRoles.Count(); 
                         matchBitIndex++)
                    {
                        if (this.CurSettings.GenerateIdBottomToTop)
                        {
                            // No delimiter goes before the first part, and none goes in at all
                            // when the delimiter is (char)0.
                            if (matchBitIndex != idNameIndex && this.CurSettings.IdHierarchyDelimiter != (char)0)
                            {
                                sbNameBuilder.Append(this.CurSettings.IdHierarchyDelimiter);
                            }

                            sbNameBuilder.Append(entityRoles[matchBitIndex].WinId);

                        }
                        else
                        {
                            // Top-to-bottom inserts each part at the front, so the highest
                            // ancestor ends up first.
                            if (matchBitIndex != idNameIndex && this.CurSettings.IdHierarchyDelimiter != (char)0)
                            {
                                sbNameBuilder.Insert(0, this.CurSettings.IdHierarchyDelimiter);
                            }
                            
                            sbNameBuilder.Insert(0, entityRoles[matchBitIndex].WinId);
                        }
                    }

                    // The merged record keeps every field of its source except the id, and the
                    // root and composite flags are copied over.
                    WinEntityRole entRole = new WinEntityRole(   entityRoles[idNameIndex].Entity,
                                                                 entityRoles[idNameIndex].RoleName,
                                                                 sbNameBuilder.ToString(),
                                                                 entityRoles[idNameIndex].PatternAdapterName,
                                                                 entityRoles[idNameIndex].ValueReaderName);

                    entRole.IsRoot = entityRoles[idNameIndex].IsRoot;
                    entRole.IsCompositeParent = entityRoles[idNameIndex].IsCompositeParent;

                    generatedEntityRoles.Add(entRole);
                }
            }

            return generatedEntityRoles;
        }
    }
}
