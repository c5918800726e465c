/*
 * Defines an exception carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace LanveNix
{
        public class LocalizerException : Exception
        {
                public LocalizerException(string message, Exception innerException) : base(message, innerException) { }
                public LocalizerException(string message) : base(message) { }
        }
}
