/*
 * Declares two concrete types: PDFKey, built through the KeyInfo base from an attachment
 * definition, a Guid and a uint, and PDFKeyList, a plain list of those keys.
 */
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    public class PDFKey : KeyInfo<AttachmentDefinition, Guid, uint>
    {
        public PDFKey(AttachmentDefinition value1, Guid value2, uint value3) : base(value1, value2, value3)
        {

        }
    }

    public class PDFKeyList : List<PDFKey>
    {
        public PDFKeyList()
        {

        }
    }
}
