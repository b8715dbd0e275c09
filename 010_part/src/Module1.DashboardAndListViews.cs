/*
 * Bridges native window and data-structure code to managed UI objects. It keeps growable arrays of
 * 48-, 272- and 136-byte elements with overflow-guarded allocation, wraps COM string and variant
 * lifetimes, and forwards dashboard, budget, conversion-log and list-view requests into managed
 * classes. Managed objects are reached from native memory through GCHandle values stored as 32-bit
 * ints in fixed slots. The Construct helpers allocate those handles with a null target, Assign and
 * Get set and read the target, and Destruct frees the handle and zeroes the slot. The dashboard
 * keeps its hosted form, NavMgr and Startmenu in such slots at offsets 128, 132 and 136, and
 * chooses between the last two by the int at offset 140.
 */
#pragma warning disable 1591

internal partial class Module1
{
    internal static unsafe CRuntimeClass* pw()
    {
          return GetThisClass();
    }

    /// <summary>
    /// Reads the first 4 bytes of m as a GCHandle, frees it and writes 0 back, so the slot no
    /// longer names a handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void EventsHandle_Destruct(ai* m)
    {
        // The handle was stored as a 32-bit int, so it is widened back to an IntPtr before the
        // explicit conversion to GCHandle.
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        t.Free();
        *(int*)m = 0;
    }

    /// <summary>
    /// Appends a copy of o to the vector at m. The code treats offset 0 as the first element,
    /// offset 4 as the end of the used elements and offset 8 as the end of the storage, with
    /// elements 48 bytes apart.
    /// </summary>
    internal static unsafe void AttachmentVector_PushBack(std.ah* m, AttachmentInfo* o)
    {
        int* p1;
        uint r;
        // p1 points at the end slot at offset 4, and r keeps its value both for the full-storage
        // test and for the reallocating call.
        p1 = (int*)((byte*)m + 4);
        r = (uint)*p1;
        // When there is room, the new 48-byte element is built in place and the end pointer moves
        // forward by one element. When the storage is full, EmplaceReallocateAttachment takes the path that can reallocate.
        if (r != (uint)*(int*)((byte*)m + 8))
        {
            int* p;
            p = p1;
            // The element is constructed at the current end before the end moves, so if
            // ConstructAttachmentInfo leaves by an exception, the end still covers only finished
            // elements.
            ConstructAttachmentInfo((AttachmentInfo*)*p, o);
            *p = *p + 48;
        }
        else
            EmplaceReallocateAttachment(m, (AttachmentInfo*)r, o);
    }
    internal static unsafe void qm(std.ak* m)
    {
    }

    internal static unsafe void qr(std.al._Bxty* m)
    {
    }

    internal static unsafe uint qs(std.ag* m)
    {
          return 0x7fffffff;
    }

    /// <summary>
    /// Returns the new capacity, in 48-byte elements, for a vector that must hold at least
    /// _Newsize. Capacity is taken from the storage span between offsets 0 and 8, and it grows by
    /// half again. For example, capacity 10 gives half 5 and a proposal of 15, so _Newsize 12
    /// yields 15 and _Newsize 20 yields 20.
    /// </summary>
    internal static unsafe uint AttachmentVector_CalculateGrowth(std.ah* m, uint _Newsize)
    {
        uint capacity;
        uint half;
        uint result;
        capacity = (uint)((*(int*)((byte*)m + 8) - *(int*)m) / 48);
        half = capacity >> 1;
        // The test is written as capacity > max - half so that half + capacity is never formed
        // when it could pass 0x5555555 (89478485 in decimal), the largest count whose 48-byte size
        // fits in 32 bits. In that case the maximum is returned even when _Newsize is smaller.
        if (capacity > 0x5555555 - half)
            return 89478485;
        result = half + capacity;
        return result>_Newsize ? result : _Newsize;
    }

    /// <summary>
    /// Returns storage for _Count 48-byte elements. With 0x5555555 as the limit, the largest size
    /// requested is 0xFFFFFFF0 bytes.
    /// </summary>
    internal static unsafe AttachmentInfo* AttachmentAllocator_Allocate(std.am* m, uint _Count)
    {
        uint _Bytes;
        void* p;
        // Counts above 0x5555555 would overflow the 32-bit byte size, so the length error is raised before the
        // multiply.
        if (_Count > 0x5555555)
            _Throw_bad_array_new_length();
        _Bytes = _Count * 48;
        // Blocks of 4096 bytes or more go through AllocateAligned, which aligns them. Smaller blocks come
        // straight from new, and a zero count yields null without allocating.
        if (_Bytes >= 0x1000)
            p = AllocateAligned(_Bytes);
        else if (_Bytes != 0)
            p = (void*)@new(_Bytes);
        else
            p = null;
        return (AttachmentInfo*)p;
    }

    /// <summary>
    /// Returns the new capacity in 272-byte elements. For capacity 4 it proposes 6, and any larger
    /// _Newsize wins over that.
    /// </summary>
    internal static unsafe uint AttachmentListItemVector_CalculateGrowth(std.aj* m, uint _Newsize)
    {
        uint capacity;
        uint half;
        uint result;
        // This works like AttachmentVector_CalculateGrowth but with 272-byte elements. 15790320 (0xF0F0F0) is the cap because
        // 0xF0F0F0 * 272 = 0xFFFFFF00, which is the last count that fits in 32 bits.
        capacity = (uint)((*(int*)((byte*)m + 8) - *(int*)m) / 272);
        half = capacity >> 1;
        // Subtracting half from the cap keeps the comparison within 32 bits. When it fires, the
        // cap is returned whatever _Newsize is.
        if (capacity > 0xf0f0f0 - half)
            return 15790320;
        result = half + capacity;
        return result>_Newsize ? result : _Newsize;
    }

    internal static unsafe void rf(std.aj* m, AttachmentListItem* _First, AttachmentListItem* _Last)
    {
    }

    /// <summary>
    /// Returns storage for _Count 272-byte elements. Sizes of 4096 bytes or more go through
    /// AllocateAligned, and a count of 0 gives null.
    /// </summary>
    internal static unsafe AttachmentListItem* AttachmentListItemAllocator_Allocate(std.an* m, uint _Count)
    {
        uint _Bytes;
        void* p;
        // This is the same overflow guard as in AttachmentAllocator_Allocate, using the 272-byte element size.
        if (_Count > 0xf0f0f0)
            _Throw_bad_array_new_length();
        _Bytes = _Count * 272;
        if (_Bytes >= 0x1000)
            p = AllocateAligned(_Bytes);
        else if (_Bytes != 0)
            p = (void*)@new(_Bytes);
        else
            p = null;
        return (AttachmentListItem*)p;
    }

    /// <summary>
    /// Returns a 32-byte-aligned block of at least _Bytes bytes, with the pointer that new returned
    /// kept in the 4 bytes just below it. Adding 35 and clearing the low five bits moves forward by
    /// 4 to 35 bytes, which always leaves room for that pointer. For example, new returning 0x1004
    /// gives 0x1027 &amp; 0xFFFFFFE0 = 0x1020, and 0x1004 is stored at 0x101C.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint _Bytes)
    {
        uint _Ptr;
        uint _Ptr0;
        uint _Num;
        // The extra 35 bytes are 31 for alignment slack plus 4 for the stored raw pointer. If
        // adding them wraps past 32 bits, the sum is no larger than _Bytes and the length error is raised.
        _Num = _Bytes + 35;
        if (_Num <= _Bytes)
            _Throw_bad_array_new_length();
        _Ptr = (uint)@new(_Num);
        // A zero result from new is not returned. It goes to _invalid_parameter_noinfo_noreturn,
        // and the null after that call is reached only if it returns.
        if (_Ptr!=0)
        {
            _Ptr0 = _Ptr + 35 & 0xffffffe0;
            *(int*)((int)_Ptr0 - 4) = (int)_Ptr;
            return (void*)_Ptr0;
        }
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    /// <summary>
    /// Moves the byte range from _First to _Last onto _Dest with memmove, so overlapping source and
    /// destination are allowed. Returns the end of the moved range at the destination; for 544
    /// bytes the result is _Dest + 2 * 272.
    /// </summary>
    internal static unsafe AttachmentListItem* MoveAttachmentListItems(AttachmentListItem* _First, AttachmentListItem* _Last, AttachmentListItem* _Dest, std.an* _Al)
    {
        int _Sz;
        _Sz = (int)_Last - (int)_First;
        memmove((void*)_Dest, (void*)_First, (uint)_Sz);
        return (AttachmentListItem*)(_Sz / 272 * 272 + (int)_Dest);
    }

    internal static unsafe void CObject_Dump(CObject* m, CDumpContext* dc)
    {
    }

    internal static unsafe void ro(CObject* m)
    {
    }

    internal static unsafe void CObject_Serialize(CObject* m, CArchive* ar)
    {
    }

    internal static unsafe void rq(CObject* m)
    {
    }

    internal static unsafe void OperatorDelete(void* p)
    {
        delete(p);
    }

    internal static unsafe CAdvisorAccess* rs(CAdvisorAccess* m, CAdvisorAccess* source)
    {
          return m;
    }
    internal static unsafe CAdvisorAccess* ard(CAdvisorAccess* m, CAdvisorAccess* source)
    {
          return m;
    }

    /// <summary>
    /// Builds a _bstr_t in m from the narrow string s. Once its address is written at offset 0 of
    /// m, the data block belongs to m.
    /// </summary>
    internal static unsafe _bstr_t* BstrT_Construct(_bstr_t* m, sbyte* s)
    {
        _bstr_t.Data_t* _Data;
        bool _Success;
        _bstr_t.Data_t* pResult;
        // This is a 12-byte block. Offset 0 holds the wide string from ConvertStringToBSTR, offset 4 a narrow copy
        // that starts null, and offset 8 a reference count that starts at 1.
        _Data = (_bstr_t.Data_t*)@new(12);
        _Success = false;
        // _Success stays false only if a step inside the try, such as ConvertStringToBSTR, leaves
        // by an exception. The finally then deletes the 12-byte block so it is not leaked, and the
        // exception continues outward.
        try
        {
            if (_Data!=null)
            {
                *(int*)((byte*)_Data + 4) = 0;
                *(int*)((byte*)_Data + 8) = 1;
                *(int*)_Data = (int)ConvertStringToBSTR(s);
                pResult = _Data;
                _Success = true;
            }
            else
            {
                // A null from new is not an error at this point. The null is stored in m and is
                // reported through _com_issue_error below.
                pResult = null;
                _Success = true;
            }
        }
        finally
        {
            if (!_Success)
                delete((void*)_Data, 12);
        }
        *(int*)m = (int)pResult;
        // m already holds the null when the error is raised, so BstrT_Destruct on m finds nothing
        // to release.
        if (pResult==null)
            _com_issue_error(-2147024882);
        return m;
    }

    /// <summary>
    /// Releases the shared data block through ReleaseBstrData and zeroes m. A second call, or one
    /// on a _bstr_t that never got data, does nothing.
    /// </summary>
    internal static unsafe void BstrT_Destruct(_bstr_t* m)
    {
        uint data;
        data = (uint)*(int*)m;
        if (data!=0)
        {
            ReleaseBstrData((_bstr_t.Data_t*)data);
            *(int*)m = 0;
        }
    }

    /// <summary>
    /// Frees both string copies in the data block and zeroes each pointer after freeing it, so a
    /// repeated call skips it. The wide copy came from ConvertStringToBSTR and goes to
    /// SysFreeString; the narrow copy goes to DeleteArray.
    /// </summary>
    internal static unsafe void BstrTData_Free(_bstr_t.Data_t* m)
    {
        uint wideStr;
        uint narrowStr;
        wideStr = (uint)*(int*)m;
        if (wideStr!=0)
        {
            SysFreeString((char*)wideStr);
            *(int*)m = 0;
        }
        narrowStr = (uint)*(int*)((byte*)m + 4);
        if (narrowStr!=0)
        {
            DeleteArray((void*)narrowStr);
            *(int*)((byte*)m + 4) = 0;
        }
    }

    /// <summary>
    /// Copies varSrc into m. VariantInit comes first because VariantCopy clears its destination
    /// before copying, and m may hold arbitrary bytes. A negative HRESULT from the copy counts as
    /// failure and goes to _com_issue_error.
    /// </summary>
    internal static unsafe _variant_t* VariantT_Construct(_variant_t* m, tagVARIANT* varSrc)
    {
        int hr;
        VariantInit((tagVARIANT*)m);
        hr = VariantCopy((tagVARIANT*)m, varSrc);
        if (hr < 0)
            _com_issue_error(hr);
        return m;
    }

    internal static unsafe void VariantT_Destruct(_variant_t* m)
    {
        VariantClear((tagVARIANT*)m);
    }

    /// <summary>
    /// Destroys only the string member at byte offset 121 of the history record; no other member is
    /// released here.
    /// </summary>
    internal static unsafe void BookMarkedHistory_Destruct(CAdvisorAccess.BookMarkedHistory* m)
    {
        DestroyString((ATL.ba*)((byte*)m + 121));
    }

    /// <summary>
    /// Deletes the 136-byte block whose address is at offset 4, if one is there; the slot itself is
    /// not zeroed.
    /// </summary>
    internal static unsafe void sp(std.bn* m)
    {
        uint _Alloc;
        _Alloc = (uint)*(int*)((byte*)m + 4);
        if (_Alloc!=0)
            delete((void*)_Alloc, 136);
    }

    /// <summary>
    /// Follows the same allocation rule as the other allocators, for 136-byte elements. The limit
    /// 0x1e1e1e1 times 136 is 0xFFFFFF88, still within 32 bits.
    /// </summary>
    internal static unsafe std.bk* sr(std.bm* m, uint _Count)
    {
        uint _Bytes;
        void* p;
        if (_Count > 0x1e1e1e1)
            _Throw_bad_array_new_length();
        _Bytes = _Count * 136;
        if (_Bytes >= 0x1000)
            p = AllocateAligned(_Bytes);
        else if (_Bytes != 0)
            p = (void*)@new(_Bytes);
        else
            p = null;
        return (std.bk*)p;
    }

    /// <summary>
    /// Reads the application pointer stored at offset 4 of the module state that AfxGetModuleState
    /// returns.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
          return (CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4);
    }

    /// <summary>
    /// Posts to the window whose handle is stored at offset 32 of the CWnd and returns the
    /// PostMessageA result. The message is only queued; it is not handled before the call returns.
    /// </summary>
    internal static unsafe int CWnd_PostMessage(CWnd* m, uint message, uint wParam, int lParam)
    {
          return PostMessageA((HWND__*)*(int*)((byte*)m + 32), message, wParam, lParam);
    }

    /// <summary>
    /// Copies nothing from source and returns m unchanged. The construct and destruct below
    /// likewise do no work.
    /// </summary>
    internal static unsafe CBroadcastTransactionsManager* CBroadcastTransactionsManager_CopyFrom(CBroadcastTransactionsManager* m, CBroadcastTransactionsManager* source)
    {
          return m;
    }
    internal static unsafe CBroadcastTransactionsManager* CBroadcastTransactionsManager_Construct(CBroadcastTransactionsManager* m)
    {
          return m;
    }

    internal static unsafe void CBroadcastTransactionsManager_Destruct(CBroadcastTransactionsManager* m)
    {
    }
    internal static unsafe void sw(HWND__* parentHwnd)
    {
    }

    /// <summary>
    /// Initializes only the first byte, setting it to false.
    /// </summary>
    internal static unsafe DataReadyInfo* DataReadyInfo_Construct(DataReadyInfo* m)
    {
        *(bool*)m = false;
        return m;
    }
    /// <summary>
    /// Copies only the first byte of source; any later bytes of the struct are left as they were.
    /// </summary>
    internal static unsafe DataReadyInfo* DataReadyInfo_CopyFrom(DataReadyInfo* m, DataReadyInfo* source)
    {
        *(byte*)m = *(byte*)source;
        return m;
    }

    internal static unsafe CRuntimeClass* tf()
    {
          return GetThisClass();
    }

    /// <summary>
    /// Forces an immediate garbage collection of all generations.
    /// </summary>
    internal static void ForceFullGCRun()
    {
        System.GC.Collect();
    }

    internal static unsafe CRuntimeClass* tm()
    {
          return GetThisClass();
    }

    /// <summary>
    /// Opens the budgets window at most once per bridge. The events object is kept in the handle
    /// slot 4 bytes into the bridge, and while that slot has a target the call does nothing. A
    /// non-null, non-empty budgetID opens that budget; a null or empty one uses the overload
    /// without an ID.
    /// </summary>
    internal static unsafe void CBudgetsViewBridge_StartBudgetsWindow(CBudgetsViewBridge* m, sbyte* budgetID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool modal)
    {
        Sage.Zenvato.UI.ZenvatoForm b;
        CBudgetsViewBridge* p;
        p = (CBudgetsViewBridge*)((byte*)m + 4);
        if (EventsHandle_Get((ai*)p)==null)
        {
            if (budgetID!=null&&*budgetID!='\0')
                b = Sage.Zenvato.UI.Budgeting.BudgetsController.StartBudgetsWindow(new string(budgetID), modal);
            else
                b = Sage.Zenvato.UI.Budgeting.BudgetsController.StartBudgetsWindow(modal);
            // The events object receives the returned form and the bridge pointer m. Storing it in
            // the slot is what lets CloseWindow and SignalDataReady find it later.
            EventsHandle_Assign((ai*)p, new BudgetsViewEvents(b, m));
        }
    }

    /// <summary>
    /// Closes the form that GetSafeView returns, then calls Uninitialize on the events object. When
    /// no events object is stored, nothing happens.
    /// </summary>
    internal static unsafe void CBudgetsViewBridge_CloseWindow(CBudgetsViewBridge* m)
    {
        object LObj;
        CBudgetsViewBridge* p;
        p = (CBudgetsViewBridge*)((byte*)m + 4);
        LObj = EventsHandle_Get((ai*)p);
        if (LObj!=null)
        {
            // Every exception from the cast, the close or Uninitialize is swallowed, so a failed
            // Close leaves Uninitialize uncalled without telling the caller. The handle's target
            // is not cleared here.
            try
            {
                ((System.Windows.Forms.Form)((BaseCatchEvents)LObj).GetSafeView()).Close();
                ((BaseCatchEvents)LObj).Uninitialize();
            }
            catch (System.NullReferenceException)
            {
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// Tells the hosted view that its data is ready and returns true only when that call finishes
    /// without an exception. With no events object, or on any exception, it returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CBudgetsViewBridge_SignalDataReady(CBudgetsViewBridge* m, DataReadyInfo* DataReadyArg)
    {
        bool LResult;
        object LObj;
        CBudgetsViewBridge* p;
        p = (CBudgetsViewBridge*)((byte*)m + 4);
        LObj = EventsHandle_Get((ai*)p);
        LResult = false;
        if (LObj!=null)
        {
            Sage.Zenvato.UI.ZenvatoForm.DataReadyBaseInfo LDataReadyArg = new Sage.Zenvato.UI.ZenvatoForm.DataReadyBaseInfo();
            try
            {
                ((BaseCatchEvents)LObj).GetSafeView().SignalWindowDataReady(LDataReadyArg);
                LResult = true;
            }
            catch (System.NullReferenceException)
            {
            }
            catch (System.Exception)
            {
            }
        }
        return LResult;
    }

    /// <summary>
    /// Reads the GCHandle whose int value sits in the first 4 bytes of m and returns its current
    /// target, which is null if none was assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe object EventsHandle_Get(ai* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return t.Target;
    }

    /// <summary>
    /// Replaces the target of the handle already stored at m without allocating a new one, so the
    /// slot must first hold an allocated handle. Passing null clears the target and keeps the
    /// handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ai* EventsHandle_Assign(ai* m, object t)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t1 = (System.Runtime.InteropServices.GCHandle)t0;
        t1.Target = t;
        return m;
    }

    /// <summary>
    /// Passes the user log file name, converted from the ATL string, to
    /// ConversionMasterLogInstance. The other log methods act on ConversionMasterLog.Instance
    /// instead.
    /// </summary>
    internal static unsafe void CConversionLog_Open(CConversionLog* m, ATL.ba* userLogFileName)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.ConversionMasterLogInstance(new string(GetString((ATL.bb*)userLogFileName)));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CConversionLog_WriteAdjustmentsToUserLog(CConversionLog* m, ATL.ba* tableName)
    {
          return Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.WriteAdjustmentsToUserLog(new string(GetString((ATL.bb*)tableName)));
    }

    internal static unsafe void CConversionLog_NoteDecimalAdjustment(CConversionLog* m)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.NoteDecimalAdjustment();
    }

    internal static unsafe void CConversionLog_NoteDateAdjustment(CConversionLog* m)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.NoteDateAdjustment();
    }

    internal static unsafe void ud(CConversionLog* m, ATL.ba* text)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.WriteToUserLog(new string(GetString((ATL.bb*)text)));
    }

    internal static unsafe void ue(CConversionLog* m, ATL.ba* text)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.WriteToUserLog(new string(GetString((ATL.bb*)text)));
    }

    /// <summary>
    /// Closes all logs before DeleteInstance runs, so they are closed while the instance still
    /// exists.
    /// </summary>
    internal static unsafe void CConversionLog_Close(CConversionLog* m)
    {
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.Instance.CloseAllLogs();
        Sage.Zenvato.DataAccess.Conversion.ConversionMasterLog.DeleteInstance();
    }

    internal static unsafe AFX_MSGMAP* CDashboardWnd_GetMessageMap(CDashboardWnd* m)
    {
          return GetDashboardMessageMap();
    }

    internal static void LaunchOpenCompanyStatusWindow()
    {
        Sage.Zenvato.UI.Dashboard.NavMgr.LaunchOpenCompanyStatusWindow();
    }

    internal static void CloseOpenCompanyStatusWindow()
    {
        Sage.Zenvato.UI.Dashboard.NavMgr.CloseOpenCompanyStatusWindow();
    }

    /// <summary>
    /// Hides the dashboard without destroying NavMgr: its panels are unloaded and it is hidden, but
    /// it stays in its handle for reuse. The Startmenu is disposed and the hosted control is
    /// removed from the window.
    /// </summary>
    internal static unsafe void CDashboardWnd_Hide(CDashboardWnd* m)
    {
        CDashboardWnd_ReleaseNavMgr(m, false);
        CDashboardWnd_DisposeStartmenu(m);
        CMFCNetWnd_RemoveHostedControl((CMFCNetWnd*)m);
    }

    /// <summary>
    /// Creates or reuses the managed form chosen by the int at offset 140 and stores it in the
    /// hosted-form handle at offset 128. Mode 0 uses the NavMgr at offset 132, and mode 1 always
    /// creates a new Startmenu at offset 136. Any other value changes nothing. The result is true
    /// when the hosted-form handle has a target afterward.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CDashboardWnd_CreateHostedForm(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        switch (*(int*)((byte*)m + 140))
        {
        // A NavMgr kept by Hide is reused here. Either way it ends this case hidden, so the
        // refresh and print calls below skip it until it is made visible.
        case 0:
            LP = (CDashboardWnd*)((byte*)m + 132);
            // When the handle has no target, a new NavMgr is stored first. NavMgrHandle_Assign
            // returns the slot pointer, so Get on it yields the NavMgr just stored.
            if (NavMgrHandle_Get((bs*)LP)==null)
                HostedFormHandle_Assign((bt*)((byte*)m + 128), NavMgrHandle_Get(NavMgrHandle_Assign((bs*)LP, new Sage.Zenvato.UI.Dashboard.NavMgr())));
            else
                HostedFormHandle_Assign((bt*)((byte*)m + 128), NavMgrHandle_Get((bs*)LP));
            ((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible = false;
            break;
        case 1:
            HostedFormHandle_Assign((bt*)((byte*)m + 128), StartmenuHandle_Get(StartmenuHandle_Assign((br*)((byte*)m + 136), new Sage.Zenvato.UI.Dashboard.Startmenu())));
            break;
        }
        return (HostedFormHandle_Get((bt*)((byte*)m + 128))!=null);
    }

    /// <summary>
    /// Disposes NavMgr and Startmenu before Default hands the current message to the default
    /// handling, so the managed controls are gone before the native window.
    /// </summary>
    internal static unsafe void CDashboardWnd_OnDestroy(CDashboardWnd* m)
    {
        CDashboardWnd_ReleaseNavMgr(m, true);
        CDashboardWnd_DisposeStartmenu(m);
        Default((CWnd*)m);
    }

    /// <summary>
    /// Forwards the move to the hosted form only when the hosted-form handle has a target. The same
    /// check guards activation and minimizing below.
    /// </summary>
    internal static unsafe void CDashboardWnd_OnMove(CDashboardWnd* m, int x, int y)
    {
        if (HostedFormHandle_Get((bt*)((byte*)m + 128))!=null)
            HostedFormHandle_Deref((bt*)((byte*)m + 128)).OnHostMoved(x, y);
    }

    internal static unsafe void CDashboardWnd_OnActivate(CDashboardWnd* m, uint nState, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bMinimized)
    {
        if (HostedFormHandle_Get((bt*)((byte*)m + 128))!=null)
            HostedFormHandle_Deref((bt*)((byte*)m + 128)).OnHostActivated(nState, bMinimized);
    }

    internal static unsafe void CDashboardWnd_OnMinimize(CDashboardWnd* m)
    {
        if (HostedFormHandle_Get((bt*)((byte*)m + 128))!=null)
            HostedFormHandle_Deref((bt*)((byte*)m + 128)).OnHostMinimize();
    }

    /// <summary>
    /// Does the same teardown as OnDestroy, then calls DestroyWindow on the base window and returns
    /// its int result as it is.
    /// </summary>
    internal static unsafe int CDashboardWnd_DestroyWindow(CDashboardWnd* m)
    {
        CDashboardWnd_ReleaseNavMgr(m, true);
        CDashboardWnd_DisposeStartmenu(m);
        return DestroyWindow((CWnd*)m);
    }

    /// <summary>
    /// With bDestroy false, NavMgr is unloaded and hidden but stays in its handle. With true, it is
    /// disposed and the handle's target is set to null, so the next CreateHostedForm in mode 0
    /// builds a new one. Nothing happens when the handle has no target.
    /// </summary>
    internal static unsafe void CDashboardWnd_ReleaseNavMgr(CDashboardWnd* m, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bDestroy)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null)
        {
            if (!bDestroy)
            {
                NavMgrHandle_Deref((bs*)LP).UnloadPanels();
                ((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Hide();
            }
            else
            {
                Sage.Zenvato.UI.Dashboard.NavMgr LItem;
                LItem = NavMgrHandle_Get((bs*)LP);
                if (LItem!=null)
                    ((System.IDisposable)LItem).Dispose();
                // Clearing the target, rather than freeing the handle, keeps the slot usable for a
                // later Assign.
                NavMgrHandle_Assign((bs*)LP, null);
            }
        }
    }

    /// <summary>
    /// Disposes the Startmenu and clears the handle's target when one exists; the handle itself
    /// stays allocated.
    /// </summary>
    internal static unsafe void CDashboardWnd_DisposeStartmenu(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 136);
        if (StartmenuHandle_Get((br*)LP)!=null)
        {
            Sage.Zenvato.UI.Dashboard.Startmenu LItem;
            LItem = StartmenuHandle_Get((br*)LP);
            if (LItem!=null)
                ((System.IDisposable)LItem).Dispose();
            StartmenuHandle_Assign((br*)LP, null);
        }
    }

    /// <summary>
    /// RefreshData, CanCurrentPanelPrint, CancelRefreshData and both print calls reach NavMgr only
    /// when it exists and is visible. A NavMgr hidden by Hide, or still hidden after
    /// CreateHostedForm, is skipped.
    /// </summary>
    internal static unsafe void CDashboardWnd_RefreshData(CDashboardWnd* m, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bForceRefresh)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null&&((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible)
            NavMgrHandle_Deref((bs*)LP).RefreshData(bForceRefresh);
    }

    /// <summary>
    /// Returns false when NavMgr is missing or hidden.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CDashboardWnd_CanCurrentPanelPrint(CDashboardWnd* m)
    {
        bool LResult;
        CDashboardWnd* LP;
        LResult = false;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null&&((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible)
            LResult = NavMgrHandle_Deref((bs*)LP).CanCurrentPanelPrint();
        return LResult;
    }

    internal static unsafe void CDashboardWnd_CancelRefreshData(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null&&((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible)
            NavMgrHandle_Deref((bs*)LP).CancelRefreshData();
    }

    internal static unsafe void CDashboardWnd_PrintCurrentPanel(CDashboardWnd* m, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool bPreview)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null&&((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible)
            NavMgrHandle_Deref((bs*)LP).PrintCurrentPanel(bPreview);
    }

    internal static unsafe void CDashboardWnd_PrintCurrentPanel2PDF(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null&&((System.Windows.Forms.Control)NavMgrHandle_Deref((bs*)LP)).Visible)
            NavMgrHandle_Deref((bs*)LP).PrintCurrentPanel2PDF();
    }

    /// <summary>
    /// InvalidateData and SetNotificationForOnlineUpdates need only an existing NavMgr, so they
    /// also reach a hidden one.
    /// </summary>
    internal static unsafe void CDashboardWnd_InvalidateData(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null)
            NavMgrHandle_Deref((bs*)LP).InvalidateData();
    }

    internal static unsafe void CDashboardWnd_SetNotificationForOnlineUpdates(CDashboardWnd* m)
    {
        CDashboardWnd* LP;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null)
            NavMgrHandle_Deref((bs*)LP).SetNotificationForOnlineUpdates();
    }

    /// <summary>
    /// Returns false when no NavMgr exists; visibility is not checked here or in IsLoaded.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CDashboardWnd_IsBusinessStatusTurnedOn(CDashboardWnd* m)
    {
        bool LResult;
        CDashboardWnd* LP;
        LResult = false;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null)
            LResult = NavMgrHandle_Deref((bs*)LP).IsBusinessStatusTurnedOn();
        return LResult;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CDashboardWnd_IsLoaded(CDashboardWnd* m)
    {
        bool LResult;
        CDashboardWnd* LP;
        LResult = false;
        LP = (CDashboardWnd*)((byte*)m + 132);
        if (NavMgrHandle_Get((bs*)LP)!=null)
            LResult = NavMgrHandle_Deref((bs*)LP).IsLoaded;
        return LResult;
    }

    /// <summary>
    /// Returns the handle's target cast to Startmenu, or null when no target is assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.Zenvato.UI.Dashboard.Startmenu StartmenuHandle_Get(br* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return (Sage.Zenvato.UI.Dashboard.Startmenu)t.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe br* StartmenuHandle_Assign(br* m, Sage.Zenvato.UI.Dashboard.Startmenu t)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t1 = (System.Runtime.InteropServices.GCHandle)t0;
        t1.Target = t;
        return m;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot, ending the pairing begun by
    /// StartmenuHandle_Construct.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void StartmenuHandle_Destruct(br* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        t.Free();
        *(int*)m = 0;
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its value as a 32-bit int in the first 4
    /// bytes of m. Assign later sets the target and Destruct frees it. Each Construct needs one
    /// Destruct, or the handle stays allocated.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe br* StartmenuHandle_Construct(br* m)
    {
        System.IntPtr t = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)m = (int)t.ToPointer();
        return m;
    }

    /// <summary>
    /// Deref and Get both return the handle's target cast to NavMgr and differ only in name.
    /// Callers here use Get for null checks and Deref for calls.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.Zenvato.UI.Dashboard.NavMgr NavMgrHandle_Deref(bs* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return (Sage.Zenvato.UI.Dashboard.NavMgr)t.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.Zenvato.UI.Dashboard.NavMgr NavMgrHandle_Get(bs* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return (Sage.Zenvato.UI.Dashboard.NavMgr)t.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe bs* NavMgrHandle_Assign(bs* m, Sage.Zenvato.UI.Dashboard.NavMgr t)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t1 = (System.Runtime.InteropServices.GCHandle)t0;
        t1.Target = t;
        return m;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void NavMgrHandle_Destruct(bs* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        t.Free();
        *(int*)m = 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe bs* NavMgrHandle_Construct(bs* m)
    {
        System.IntPtr t = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)m = (int)t.ToPointer();
        return m;
    }

    /// <summary>
    /// Returns the target cast to BaseHostedForm. The hosted-form handle can hold either a NavMgr
    /// or a Startmenu, as set in CreateHostedForm.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm HostedFormHandle_Deref(bt* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return (Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm)t.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm HostedFormHandle_Get(bt* m)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t = (System.Runtime.InteropServices.GCHandle)t0;
        return (Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm)t.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe bt* HostedFormHandle_Assign(bt* m, Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm t)
    {
        System.IntPtr t0 = new System.IntPtr(*(int*)m);
        System.Runtime.InteropServices.GCHandle t1 = (System.Runtime.InteropServices.GCHandle)t0;
        t1.Target = t;
        return m;
    }

    internal static unsafe void CWnd_Enable(CWnd* m)
    {
        // The window handle is read from offset 32, the same offset CWnd_PostMessage uses.
        EnableWindow((HWND__*)*(int*)((byte*)m + 32), 1);
    }

    /// <summary>
    /// Passes 0 to EnableWindow for the handle at offset 32, the disabling counterpart of
    /// CWnd_Enable.
    /// </summary>
    internal static unsafe void CWnd_Disable(CWnd* m)
    {
        EnableWindow((HWND__*)*(int*)((byte*)m + 32), 0);
    }

    internal static unsafe void CWnd_DoDataExchange(CWnd* m, CDataExchange* pDX)
    {
    }

    internal static unsafe InteropToBLL* vw(InteropToBLL* m, InteropToBLL* source)
    {
          return m;
    }
    internal static unsafe InteropToBLL* arf(InteropToBLL* m, InteropToBLL* source)
    {
          return m;
    }

    /// <summary>
    /// Subtracts the extrapolated server offset from the server's extrapolated UTC date and time
    /// and converts the result with DateTimeToTimeStamp. For example, 12:00 with an offset of 2
    /// hours gives the timestamp for 10:00.
    /// </summary>
    internal static ulong GetExtrapolatedServerTimeStamp()
    {
        System.TimeSpan serverUTCOffsetExtrapolated = Sage.Zenvato.UI.ApplicationSession.CompanyContext.ServerUTCOffsetExtrapolated;
        System.DateTime serverUTCDateTimeExtrapolated = Sage.Zenvato.UI.ApplicationSession.CompanyContext.ServerUTCDateTimeExtrapolated;
        return Sage.Zenvato.Common.TimeUtility.DateTimeToTimeStamp(serverUTCDateTimeExtrapolated.Subtract(serverUTCOffsetExtrapolated));
    }

    /// <summary>
    /// Each parameterless list view opens with a null filter, so ShowListView gets only the dialog
    /// ID.
    /// </summary>
    internal static void ShowAccountListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.GLAccountListView, null);
    }

    internal static void ShowCustomerListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.CustomerListView, null);
    }

    internal static void ShowContactsListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.ContactsListView, null);
    }

    internal static void ShowCheckListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.WriteChecksListView, null);
    }

    internal static void ShowVendorListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.VendorListView, null);
    }

    internal static void ShowInventoryItemListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.InvItemListView, null);
    }

    internal static void ShowEmployeeListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.EmployeeListView, null);
    }

    /// <summary>
    /// A null customer ID gives a null filter. Any other pointer, including one to an empty string,
    /// gives a string filter built from the narrow characters up to the first zero byte.
    /// </summary>
    internal static unsafe void ShowSalesInvoicesListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.SalesInvListView, LFilter);
    }

    internal static unsafe void ShowSalesOrderListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.SalesOrdersListView, LFilter);
    }

    /// <summary>
    /// Packs the post order, the reference and the customer or vendor ID into a RelatedTrxData
    /// filter. Each TrxRelatedTo method below builds the same three-part filter and differs only in
    /// the dialog ID.
    /// </summary>
    internal static unsafe void ShowTrxRelatedToInvoiceListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToInvoiceListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToSalesOrderListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToSalesOrderListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToProposalListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToProposalListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToPurchaseOrderListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToPurchaseOrderListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToPurchasesListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToPurchasesListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToVendCreditMemosListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToVendCreditMemosListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToQuotesListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToQuotesListView, LFilter);
    }

    internal static unsafe void ShowTrxRelatedToCreditMemoListView(uint RelatedToThisPostOrder, sbyte* LReference, sbyte* LCustVendID)
    {
        string LCustVendIDStr;
        string LReferenceStr;
        RelatedTrxData LFilter;
        LReferenceStr = new string(LReference);
        LCustVendIDStr = new string(LCustVendID);
        LFilter = new RelatedTrxData(RelatedToThisPostOrder, LReferenceStr, LCustVendIDStr);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.TrxRelatedToCreditMemoListView, LFilter);
    }

    internal static void ShowPurchasesListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.PurchaseListView, null);
    }

    internal static unsafe void ShowReceiptsListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.ReceiptsListView, LFilter);
    }

    internal static unsafe void ShowQuoteListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.QuotesListView, LFilter);
    }

    internal static unsafe void ShowCreditMemosListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        // Passes the number 28 cast to DialogID instead of a named member.
        ShowListView((Sage.Zenvato.DataTypes.DialogID)28, LFilter);
    }

    internal static void ShowVendorCreditMemosListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.VendCrMemoListView, null);
    }

    internal static void ShowPaymentsListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.PaymentListView, null);
    }

    internal static void ShowPurchaseOrdersListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.PurchOrderListView, null);
    }

    internal static void ShowPayrollEntryListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.PayrollEntryListView, null);
    }

    internal static void ShowPhaseListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.PhaseListView, null);
    }

    internal static void ShowCostCodeListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.CostCodeListView, null);
    }

    internal static void ShowGeneralJournalListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.GenlJournalListView, null);
    }

    internal static void ShowJobjListView()
    {
        ShowListView(Sage.Zenvato.DataTypes.DialogID.JobListView, null);
    }

    /// <summary>
    /// Follows the same filter rule as the other customer-ID views: a null pointer gives a null
    /// filter.
    /// </summary>
    internal static unsafe void ShowProposalsListView(sbyte* LCustID)
    {
        string LFilter;
        LFilter = null;
        if (LCustID!=null)
            LFilter = new string(LCustID);
        ShowListView(Sage.Zenvato.DataTypes.DialogID.ProposalsListView, LFilter);
    }
}
