/*
 * Exception raised for unrecognized input, with the standard constructors, including the protected
 * one that runtime deserialization uses to rebuild it.
 */
using System;

namespace FreeFlow
{
    [global::System.Serializable]
    public class FreeFlowException : Exception
    {
        public FreeFlowException() { }
        public FreeFlowException(string message) 
            : base(message) { }
        public FreeFlowException(string message, Exception innerException)
            : base(message, innerException) { }
        protected FreeFlowException(
          global::System.Runtime.Serialization.SerializationInfo info,
          global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
