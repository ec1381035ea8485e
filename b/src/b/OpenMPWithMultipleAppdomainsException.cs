/*
 * Exception with no state of its own, serializable through its protected constructor.
 */
using System;
using System.Runtime.Serialization;

namespace b
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        /// <summary>
        /// Lets the runtime rebuild the exception during deserialization.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
