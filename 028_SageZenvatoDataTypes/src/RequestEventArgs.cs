/*
 * Event arguments carrying one settable value of type T, starting at default(T).
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class RequestEventArgs<T> : System.EventArgs
    {
        public T Value { get; set; }

        public RequestEventArgs()
        {
            this.Value = default(T);
        }
    }
}
