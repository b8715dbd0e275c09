/*
 * Groups integer constants for status and boolean codes; true is -1 as Int32 but 1 as a byte,
 * while false is 0.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class IntBool
    {
        public const Int32 SUCCESS_CODE = 0;
        public const Int32 FAILURE_CODE = -1;
        public const Int32 FALSE_VALUE = 0;
        public const Int32 TRUE_VALUE = -1;
        public const byte TRUE_VALUE_BYTE = 1; 

        public const Int32 INVALID_DBN = 0;
        public const Int32 VALID_DBN = 1;
        public const Int32 EXCEPTION = 2;
    }
}
