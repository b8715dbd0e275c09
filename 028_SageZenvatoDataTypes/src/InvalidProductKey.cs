using System;

namespace Sage.Zenvato.DataTypes
{
    public class InvalidProductKey : Exception
    {
        public InvalidProductKey()
        {
        }
    }
}
