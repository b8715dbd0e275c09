using System;
using System.Xml;
using System.Xml.Xsl;

namespace Sage.Zenvato.InternetProducts
{
    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] internal delegate void BoolDelegate(bool value);

    /// <summary>
    /// Like every delegate in this file, ComVisible(false) keeps this one out of the COM type
    /// library. Handlers receive the new system date.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ChangeSystemDateDelegate(DateTime dtSystemDate);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ElementAddedExDelegate(  int nSize //!< Number of unlocked transactions available for posting; this is non-zero only when bNewElement is false.
                                                              , bool bNewElement //!< New element was added, but not yet saved?
    );

    /// <summary>
    /// default
    /// </summary>
    /// <param name="oOldXml">The XML file imported.</param>
    /// <param name="oNewXml">The XML file after transformation.</param>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ElementTransformedDelegate(XmlDocument oOldXml, XmlDocument oNewXml);

    /// <summary>
    /// delegate to call when import is complete
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ImportCompleteDelegate(int nProcessed, int nErrored);

    /// <summary>
    /// delegate to call to update status
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ImportStatusUpdateDelegate(int nTotal, int nCurrent, string CurrentService, string sCurrentElementType);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void IntDelegate(int value);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void IntStringDelegate(int value, string svalue);

    /// <summary>
    /// delegate to call to load style sheets
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void LoadXSLTransformDelegate(string sDocElementName, out XslCompiledTransform transformer);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void LongDelegate(long value);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] internal delegate void ObjectDelegate(Object payload);
 
    /// <summary>
    /// pResponse is passed by reference, so a handler can replace the response text the caller
    /// reads afterwards.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void OnImportPostDelegate(int lPostOrder, ref string pResponse);

    /// <summary>
    /// pvarKey and pResponse are both passed by reference, so a handler may change either one
    /// before returning to the caller.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void OnImportPostExDelegate(int lResultCode, ref Object pvarKey, ref string pResponse);

    /// <summary>
    /// Handlers receive the key of the element in collision.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ProcessCollisionDelegate(string sKey);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void ShortDelegate(short nCommand);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void StatusUpdateDelegate(string sMajorStatus, int nMajorPercent, string sMinorStatus, int nMinorPercent, bool bCanCancel);

    /// <summary>
    /// Reports a percentage along with the service and element type being processed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void UpdateStatusDelegate(int percentage, string CurrentService, string sCurrentElementType);

    /// <summary>
    /// default
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] public delegate void VoidDelegate();

}
