using System.Collections;
using System.Reflection;

namespace Sage.Zenvato.ExcelWrapper
{
  #region ExcelV9CollectionEnumerator Class

  /// <summary>
  /// Our adapter to convert an Excel.XXXX collection's IEnumerator to something that returns wrapped objects
  /// </summary>
  /// <typeparam name="ElementClassType">
  /// ElementClassType
  /// An Excel class (e.g. MSExcel.Worksheet)
  /// </typeparam>
  public class ExcelV9CollectionEnumerator<ElementClassType>: IEnumerator
      where ElementClassType : class
  {
    #region Private Members
    /// <summary>
    /// .NET Type information for an RCW that implements the IEnumerator interface
    /// </summary>
    private static System.Type ms_typeofRcwIterator;
    /// <summary>
    /// .NET Type information for the concrete element type
    /// </summary>
    private static System.Type ms_typeOfElement;
    /// <summary>
    /// RCW of IEnumerator
    /// </summary>
    private IEnumerator m_oRcwIterator;
    #endregion Private Members

    #region Internal Construction

    /// <summary>
    /// Save the type information (passed by the collection) in the static constructor
    /// m_oRcwIterator is an RCW typed as IEnumerator.
    /// </summary>
    static ExcelV9CollectionEnumerator()
    {
      // This is the type of the IEnumerator interface, not of the RCW, so the late-bound calls go
      // through the interface members.
      ms_typeofRcwIterator = typeof( IEnumerator );
      ms_typeOfElement = typeof( ElementClassType );
    }//end static ExcelCollectionEnumerator()

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oRcwIterator"></param>
    internal ExcelV9CollectionEnumerator( IEnumerator oRcwIterator )
    {
      m_oRcwIterator = oRcwIterator;
    }//end ExcelCollectionEnumerator()
    #endregion Internal Construction

    #region IEnumerator Members

    /// <summary>
    /// The current item
    /// </summary>
    public virtual object Current
    {
      get
      {
        ElementClassType oElementInstance = default( ElementClassType );

        // Each read of Current calls into COM and creates a new wrapper. Reading it twice yields
        // two wrappers over the same object, each needing disposal.
        object oExcelRCWElement = ms_typeofRcwIterator.InvokeMember(
                        "Current",
                        BindingFlags.GetProperty,
                        null,
                        m_oRcwIterator,
                        null );

        // A null element from COM yields null rather than a wrapper.
        if( null != oExcelRCWElement )
        {
          oElementInstance = ms_typeOfElement.InvokeMember( null,
                                                            BindingFlags.CreateInstance,
                                                            null,
                                                            null,
                                                            new object[] { oExcelRCWElement } ) as ElementClassType;
        }

        return oElementInstance;
      }
    }//end Current

    /// <summary>
    /// Run out of elements?
    /// </summary>
    /// <returns>boolean true</returns>
    /// <remarks>false if you've run out of elements to process</remarks> 
    public virtual bool MoveNext()
    {
      // InvokeMember returns object, so unboxing to bool throws if anything else comes back.
      return (bool)ms_typeofRcwIterator.InvokeMember( "MoveNext",
                                                      BindingFlags.InvokeMethod,
                                                      null,
                                                      m_oRcwIterator,
                                                      null );
    }//end MoveNext()

    /// <summary>
    /// Reset the iterator
    /// </summary>
    public virtual void Reset()
    {
      // Any COM failure here, including an enumerator that does not support Reset, propagates
      // wrapped in a TargetInvocationException.
      ms_typeofRcwIterator.InvokeMember( "Reset",
                                         BindingFlags.InvokeMethod,
                                         null,
                                         m_oRcwIterator,
                                         null );
    }//end Reset()

    #endregion IEnumerator Members
  }//end ExcelCollectionEnumerator
  #endregion ExcelCollectionEnumerator Class
}//end namespace Sage.Zenvato.ExcelWrapper
