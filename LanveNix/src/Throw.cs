/*
 * Static argument guards that throw the standard argument exceptions. The class is declared
 * outside any namespace, so every file can call it without a using directive.
 */
using System;

public sealed class Throw
{
        private Throw()
        {
        }

        /// <summary>
        /// Accepts the exact type or any type assignable to it, such as a subclass or an
        /// implementing class. Null throws ArgumentNullException.
        /// </summary>
        public static void IsNullOrInvalidType(object value, Type validType, string paramName)
        {
                IsNull(value, paramName);
                Type sendedType = value.GetType();
                if (!sendedType.Equals(validType) && !validType.IsAssignableFrom(sendedType))
                        throw new ArgumentException(string.Format("Expected '{0}' type, but receives '{1}' type.", validType, sendedType), paramName);
        }

        /// <summary>
        /// Null throws ArgumentNullException and an empty string throws ArgumentException; a string
        /// of only white space passes.
        /// </summary>
        public static void IsNullOrEmpty(string value, string paramName)
        {
                IsNull(value, paramName, null);
                if (value.Length == 0)
                        throw new ArgumentException("String is empty.", paramName);
        }

        public static void IsNull(object value, string paramName)
        {
                IsNull(value, paramName, null);
        }

        /// <summary>
        /// When a message is given, it becomes the exception text alongside the parameter name.
        /// </summary>
        public static void IsNull(object value, string paramName, string message)
        {
                if (value == null)
                {
                        if (message == null)
                                throw new ArgumentNullException(paramName);
                        else
                                throw new ArgumentNullException(paramName, message);
                }
        }
}
