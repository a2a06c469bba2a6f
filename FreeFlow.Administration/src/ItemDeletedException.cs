using System;
using System.Runtime.Serialization;

namespace FreeFlow.Administration {

	/// <summary>
	/// An exception that may be thrown when trying to easily return to
	/// an activity or form that has been deleted.
	/// </summary>
	[ Serializable ]
	public class ItemDeletedException : FreeFlowException {

		/// <summary>
		/// Constructs a new exception.
		/// </summary>
		public ItemDeletedException() {}

		/// <summary>
		/// Constructs a new exception.
		/// </summary>
		/// <param name="message">
		/// The message for the new exception.
		/// </param>
		public ItemDeletedException( string message ):
			base( message ) {}

		/// <summary>
		/// Constructs a new exception.
		/// </summary>
		/// <param name="message">
		/// The message for the new exception.
		/// </param>
		/// <param name="innerException">
		/// The inner exception for the new exception.
		/// </param>
		public ItemDeletedException( string message, Exception innerException ):
			base( message, innerException ) {}

		/// <summary>
		/// Deserializes an exception.
		/// </summary>
		/// <param name="info">
		/// The data from which to deserialize the exception.
		/// </param>
		/// <param name="context">
		/// The source and destination of the deserialized exception.
		/// </param>
		protected ItemDeletedException( SerializationInfo info, StreamingContext context ):
			base( info, context ) {}
	}
}
