/*
 * Exception type for collaboration errors, offering the three usual constructor forms passed
 * straight to Exception.
 */
using System;

namespace Sage.Zenvato.Collaboration
{
    class CollaborationException : Exception
    {
        public CollaborationException()
            : base() { }

        public CollaborationException(string message) : base(message) { }

        public CollaborationException(string message, Exception inner) : base(message, inner) { }
    }
}
