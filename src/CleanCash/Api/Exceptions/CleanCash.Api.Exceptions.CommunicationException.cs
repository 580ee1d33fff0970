using System;
using System.Runtime.Serialization;
using CleanCash.Api.Interfaces;

namespace CleanCash.Api.Exceptions
{
	/// <summary>CommunicationException class.
	/// Thrown when an error occures during communication with the cash register.
	/// </summary>
	public class CommunicationException : ApplicationException
	{
		/// <summary>
		/// Both codes are set only by the constructors and stay fixed afterwards. The serialization
		/// constructor leaves them at their defaults.
		/// </summary>
		private CommunicationResult _CommunicationResult;
		private Int32 _ExtendedResultCode;

		/// <summary>Gets/Sets the result code.</summary>
		public CommunicationResult ResultCode
		{
			get { return _CommunicationResult; }
			private set { _CommunicationResult = value; }
		}
		/// <summary>Gets/Sets the extended result code.</summary>
		public Int32 ExtendedResultCode
		{
			get { return _ExtendedResultCode; }
			private set { _ExtendedResultCode = value; }
		}

		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		public CommunicationException(CommunicationResult rc)
		{
			this.ResultCode = rc;
			// Constructors without an erc argument store 0, so a passed 0 and no extended code
			// look the same to a catcher.
			this.ExtendedResultCode = 0;
		}

		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		/// <param name="message">The comment about the error.</param>
		public CommunicationException(CommunicationResult rc, String message) : base(message)
		{
			// The message goes to the base class. ResultCode is kept separately and is not part of
			// Message.
			this.ResultCode = rc;
			this.ExtendedResultCode = 0;
		}

		/// <summary>Constructor.</summary>
		/// <param name="info">Holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">Contains contextual information about the source or destination.</param>
		public CommunicationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		/// <param name="message">The comment about the error.</param>
		/// <param name="innerException">The exception that is the cause of this <see cref="CommunicationException"/>.
		/// Can be a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public CommunicationException(CommunicationResult rc, String message, Exception innerException) : base(message, innerException)
		{
			this.ResultCode = rc;
			this.ExtendedResultCode = 0;
		}

		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		/// <param name="erc">The extended result code.</param>
		public CommunicationException(CommunicationResult rc, Int32 erc)
		{
			// erc is stored as given, with no range check, so any Int32 is possible.
			this.ResultCode = rc;
			this.ExtendedResultCode = erc;
		}

		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		/// <param name="erc">The extended result code.</param>
		/// <param name="message">The comment about the error.</param>
		public CommunicationException(CommunicationResult rc, Int32 erc, String message) : base(message)
		{
			this.ResultCode = rc;
			this.ExtendedResultCode = erc;
		}


		/// <summary>Constructor.</summary>
		/// <param name="rc">The result code.</param>
		/// <param name="erc">The extended result code.</param>
		/// <param name="message">The comment about the error.</param>
		/// <param name="innerException">The exception that is the cause of this <see cref="CommunicationException"/>.
		/// Can be a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		public CommunicationException(CommunicationResult rc, Int32 erc, String message, Exception innerException) : base(message, innerException)
		{
			// The inner exception goes to the base class, so it is available through
			// InnerException.
			this.ResultCode = rc;
			this.ExtendedResultCode = erc;
		}

	} // of class CommunicationException
	
} // of namespace CleanCash.Api.Exceptions
