using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.Common.Excel;

namespace Sage.Zenvato.ExcelWrapper
{
  //#region RcwObjectWrapperBase Class

  /// <summary>
  /// A base class that wraps a Runtime Callable Wrapper RCW Object and
  /// makes it easier to connect the life time and disposal of the wrapper object
  /// with the RCW that it wraps.
  /// <remarks>
  /// There is one unique instance of a RCW for any given instance of a COM Object and a pointer
  /// to the RCW is passed back -NOT- a copy of the COM object or interface
  /// This means that when you are finished with a wrapper object you cannot simply
  /// depend on garbage collection to clean up the associated RCW, you
  /// must free up the RCW reference manually. this is why the implementation
  /// of IDisplose though the Dispose() function is important to call on each of
  /// these wrapper objects when you are finished using them.
  /// </remarks>
  /// </summary>
  public class RcwObjectWrapperBase<RcwObjectType>
  {
    #region Protected Class Members

    /// <summary>
    /// The object type of the wrapped RCW object
    /// </summary>
    protected Type m_typeofRcwObjectType;

    /// <summary>
    /// Holder for the underlying RCW
    /// </summary>
    protected RcwObjectType m_oRCW;

    /// <summary>
    /// A bool value to track the disposed state of the wrapper object
    /// </summary>
    protected bool m_bDisposed;

    #endregion Protected Class Members

    #region Public Construction

    public RcwObjectWrapperBase()
    {
      m_bDisposed = false;
    }

    /// <summary>
    /// Construction
    /// </summary>
    /// <param name="oRCW">The RCW you are wrapping in this class</param>
    public RcwObjectWrapperBase( RcwObjectType oRCW )
    {
      // There is no null check here. A null RCW makes member calls fail later, while Dispose
      // simply skips it.
      m_oRCW = oRCW;
      //Capture and maintain the original type of the RCW
      //this information is used later when making late binding
      //to invoke members
      m_typeofRcwObjectType = typeof( RcwObjectType );

      m_bDisposed = false;
    }

    #endregion Public Construction

    #region Public Destruction

    /// <summary>
    /// Dispose the underlying RCW
    /// </summary>
    public virtual void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// Dispose unmanaged resources.
    /// </summary>
    /// <param name="bDisposing">A bool value telling us if there are resources
    /// to dispose (true) or no (false) </param>
    protected virtual void Dispose( bool bDisposing )
    {
      // Calls after the first do nothing, so the COM reference is released at most once per
      // wrapper.
      if( !m_bDisposed )
      {
        if( bDisposing )
        {
          if( m_oRCW != null )
          {
            // ReleaseComObject decrements the count shared by every managed reference to the same
            // RCW. Other wrappers holding that object can no longer use it after this.
            Marshal.ReleaseComObject( m_oRCW );
            // Clearing the field makes RcwObject return null after disposal.
            m_oRCW = default( RcwObjectType );
          }
        }
      }
      // This is set even when bDisposing is false, so a later Dispose(true) will not release the
      // RCW.
      m_bDisposed = true;
    }//end Dispose()

    #endregion Public Destruction

    #region IRcwWrapper Members

    /// <summary>
    /// Provide read-only discrete access to the underlying RCW
    /// </summary>
    internal virtual RcwObjectType RcwObject
    {
      get
      {
        // Callers get the raw RCW, and disposing the wrapper releases it out from under them.
        return m_oRCW;
      }
    }

    #endregion IRcwWrapper Members
  }//end class RcwObjectWrapperBase
  //#endregion RcwObjectWrapperBase Class
}//end namespace Sage.Zenvato.ExcelWrapper
