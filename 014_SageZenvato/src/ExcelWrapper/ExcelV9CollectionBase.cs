using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.ExcelWrapper
{
  /// <summary>
  /// Error codes that are used later on in the various classes
  /// </summary>
  struct COMErrorCodes
  {
    //On Excel OLE object trying to reference an object that is not in the collection
    public const int DISP_E_UNKNOWNNAME = unchecked( ( int )0x80020006 );
    //Error code checked when an element lookup by index fails
    public const int DISP_E_BADINDEX = unchecked( (int)0x8002000B );
  }

  #region ExcelV9CollectionBase Class
  /// <summary>
  /// This class maps to the Excel.XXXX collections. Typed indexers (e.g. "Item") are not supported in RCWs, so we have to
  /// end-run using InvokeMember.
  /// </summary>
  public class ExcelV9CollectionBase<RcwCollectionType, ElementInterfaceType, ElementClassType>:
      RcwObjectWrapperBase<RcwCollectionType>
      where ElementInterfaceType : class
      where ElementClassType : class
    {
      #region Protected Members

      /// <summary>
      /// Protected static save of the .NET type of the ElementClassType template type.
      /// </summary>
      protected static Type ms_typeofElementClassType;

      #endregion Protected Members

      #region Internal Construction

      /// <summary>
      /// Construction
      /// </summary>
      /// <param name="oCollection">oCollection is a Runtime Callable Wrapper (RCW)</param>
      /// <remarks>
      /// A static constructor caches type information about the "element class" (the concrete class of object
      /// stored in this collection, note: not the interface)
      /// </remarks>
      internal ExcelV9CollectionBase( RcwCollectionType oCollection )
        : base( oCollection )
      {}

      static ExcelV9CollectionBase()
      {
        // Runs once per closed generic type, so each element class gets its own cached Type.
        ms_typeofElementClassType = typeof( ElementClassType );
      }
      #endregion Internal Construction

      #region Public Collection Members

      /// <summary>
      /// This indexer specifically handles being passed a numeric index.
      /// </summary>
      /// <param name="index">Denotes a numeric index</param>
      /// <returns>An instance of the ElementClassType interface</returns>
      /// <remarks>
      /// Usage: myCollection[i] where i is an integer
      /// </remarks>
      public virtual ElementInterfaceType this[int index]
      {
        get
        {
          // The "as" cast also returns null when the element class does not implement the
          // interface, not only when the lookup found nothing.
          return GetElement( index ) as ElementInterfaceType;
        }
      }//end indexer 1 (int)

      /// <summary>
      /// This indexer specifically handles being passed a string numeric index.
      /// </summary>
      /// <param name="index">Denotes a string numeric index</param>
      /// <returns>An instance of the ElementClassType interface</returns>
      /// <remarks>
      /// Usage: myCollection["name"] where "name" is a string
      /// </remarks>
      public virtual ElementInterfaceType this[string index]
      {
        get
        {
          // The string goes to Item untouched, so Excel resolves it by name, for example a sheet
          // name.
          return GetElement( index ) as ElementInterfaceType;
        }
      }//end indexer 2 (string)

      /// <summary>
      /// Get the collection count
      /// </summary>
      /// <returns>The collection count</returns>
      public virtual int Count
      {
        get
        {
          // Late-bound through the collection's static type. The boxed result must be an int or
          // the cast throws.
          return (int)m_typeofRcwObjectType.InvokeMember( "Count", BindingFlags.GetProperty, null, m_oRCW, null );
        }
      }//end Count

      #endregion Public Collection Members

      #region IEnumerable Members

      /// <summary>
      /// Create an ExcelV9CollectionEnumerator type instance containing an RCW of the IEnumerator type wrapping
      /// the underlying collection of .NET ElementClassType
      /// </summary>
      /// <returns>An instance of the ExcelV9CollectionEnumerator<typeparamref name="ElementClassType"/> class</returns>
      public virtual IEnumerator GetEnumerator()
      {
        //Invoke GetEnumerator() on the underlying RCW collection
        //and wrap the returned RCW enumerator

        IEnumerator oRCWEnum =  ( IEnumerator ) m_typeofRcwObjectType.
                                InvokeMember(
                                  "GetEnumerator",
                                  BindingFlags.InvokeMethod,
                                  null,
                                  m_oRCW,
                                  null );

        // Each item this enumerator yields is a fresh wrapper that the caller must dispose.
        return new ExcelV9CollectionEnumerator<ElementClassType>( oRCWEnum );
      }//end GetEnumerator
      #endregion I Enimberable Members

      #region Internal Helpers

      /// <summary>
      /// Gets an element by name from the underlying collection.
      /// Despite its internal visibility.
      /// This function is used by the two indexers.
      /// </summary>
      /// <param name="index">A numerically named index or an string named index</param>
      /// <returns>An instance of the ElementType concrete class</returns>
      internal virtual ElementClassType GetElement( object index )
      {
        // Stays null when Item returns null or when a caught exception is swallowed.
        ElementClassType eltClass = default( ElementClassType );

        try
        {
          /* We get back an RCW but we can't cast it to an interface, so all work in this method has to be
           * invoked using InvokeMember.
           */
          object element = m_typeofRcwObjectType.InvokeMember( "Item",
                                                              BindingFlags.GetProperty,
                                                              null,
                                                              m_oRCW,
                                                              new object[] { index } );
          if( null != element )
          {
            // This builds the element wrapper through the constructor that takes the raw RCW. Each
            // call therefore yields a new wrapper that owns that reference and must be disposed.
            eltClass = ms_typeofElementClassType.InvokeMember( "",
                                                               BindingFlags.CreateInstance,
                                                               null,
                                                               null,
                                                               new object[] { element } ) as ElementClassType;
          }
        }//end try
        catch( Exception e )
        {
          //If we haven't found the item, just swallow the exception. Callers are responsible for checking
          //for a null object return
          bool bRethrowEx = true;
          // InvokeMember wraps the COM failure in a TargetInvocationException, so the COMException
          // is its inner exception.
          COMException comex = e.InnerException as COMException;
          // A COMException whose code is DISP_E_BADINDEX is swallowed and null is returned.
          // Other COM errors and exceptions with no COM inner exception propagate.
          if (null != comex && COMErrorCodes.DISP_E_BADINDEX == comex.ErrorCode)
          {
            bRethrowEx = false;
          }
          if( bRethrowEx )
          {
            // A bare throw keeps the original stack trace.
            throw;
          }
        }//end catch
        return eltClass;
      }//end GetElementByName()
      #endregion Internal Helpers
  }//end ExcelV9CollectionBase
  #endregion ExcelV9CollectionBase Class
}//end namespace Sage.Zenvato.ExcelWrapper
