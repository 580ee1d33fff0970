/*
 * Parses one received frame string into a message type, a list of parameter fields and, for NAK
 * frames, an error code. The constructor checks the "#!#" prefix, a minimum length, the hex length
 * header and the trailing hex LRC, in that order, and throws CcspMessageException at the first
 * failure. It then looks up the type code and splits any parameters with FieldRegex.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CleanCash.Api.Exceptions;

namespace CleanCash.Api.Classes
{
	public class CcspMessage
	{
		public List<string> Fields { get; private set; }
		public MessageTypes MessageType { get; private set; }
		public NakErrors Error { get; private set; }

		private class MessageInfo
		{
			public bool HasParameters { get; set; }
			public string MessageName { get; set; }
			public MessageTypes MessageType { get; set; }
		}

		/// <summary>
		/// Keys are the three characters at index 7. Two-letter names are keyed with their trailing
		/// '#', while MessageName gives the real name length used to find where the fields begin.
		/// </summary>
		private static readonly Dictionary<string, MessageInfo> MessageDictionary
			= new Dictionary<string, MessageInfo>
			{
				{"ACK", new MessageInfo{HasParameters = false, MessageName = "ACK", MessageType = MessageTypes.Ack}},
				{"NAK", new MessageInfo{HasParameters = true, MessageName = "NAK", MessageType = MessageTypes.Nak}},
				{"IR#", new MessageInfo{HasParameters = true, MessageName = "IR", MessageType = MessageTypes.IdentityResponse}},
				{"RRR", new MessageInfo{HasParameters = true, MessageName = "RRR", MessageType = MessageTypes.RegisterReceiptResponse}},
				{"SR#", new MessageInfo{HasParameters = true, MessageName = "SR", MessageType = MessageTypes.SignatureResponse}},
				{"SIR", new MessageInfo{HasParameters = true, MessageName = "SIR", MessageType = MessageTypes.StatusInformationResponse}},
				{"SRX", new MessageInfo{HasParameters = true, MessageName = "SRX", MessageType = MessageTypes.StatusInformationResponseExtended}},
			};

		/// <summary>
		/// A field starts with a non-'#' character, '##' stands for a literal '#' and is kept
		/// as-is, and a single '#' separates fields, e.g. "12#A##B" gives "12" and "A##B".
		/// </summary>
		private static readonly Regex FieldRegex = new Regex(@"(?x)([^#](?:\#\#|[^#])*)", RegexOptions.Compiled);

		/// <summary>
		/// XORs the low byte of every character, e.g. "AB" gives 0x41 ^ 0x42 = 0x03.
		/// </summary>
		internal static byte CalculateLrc(string message)
		{
			if (null == message)
				throw new ArgumentNullException();

			byte result = 0;
			foreach (var c in message)
				result ^= (byte)(c & 0xff);
			return result;
		}

		public enum MessageTypes
		{
			Unknown,
			Ack,
			Nak,
			IdentityResponse,
			RegisterReceiptResponse,
			SignatureResponse,
			StatusInformationResponse,
			StatusInformationResponseExtended,
		}

		public enum NakErrors
		{
			Unknown = -1,
			Ok = 0,
			InvalidLrc = 1,
			UnknownMessageType,
			InvalidDataOrParameter,
			InvalidSequence,
			NotOperational = 6,
			InvalidPosId,
			InternalError,
			LicensesExceeded,
			InternalStorageFull,
			InvalidSequenceNumber
		};

		public CcspMessage(string message)
		{
			if (null == message)
				throw new ArgumentNullException(nameof(message));

			Fields = new List<string>();

			if (!message.StartsWith("#!#"))
			{
				throw new CcspMessageException(CcspMessageException.ErrorType.InvalidMessage);
			}

			// One trailing carriage return is left out of the length check and the LRC position.
			var length = message.Length;
			if (message.EndsWith("\r"))
				--length;

			if (length < 12)
			{
				throw new CcspMessageException(CcspMessageException.ErrorType.InvalidLength);
			}

			uint messageLength;

			// The header is the frame length plus one, in hex. For example, "00D" is 13, which
			// accepts a 12-character frame.
			if (!uint.TryParse(message.Substring(3, 3), System.Globalization.NumberStyles.HexNumber, null, out messageLength)
			    || (messageLength - 1) != length)
			{
				throw new CcspMessageException(CcspMessageException.ErrorType.InvalidLength);
			}

			byte lrc;

			// The two characters before the optional carriage return are the LRC over everything
			// before them.
			if (!byte.TryParse(message.Substring(length-2), System.Globalization.NumberStyles.HexNumber, null, out lrc))
			{
				throw new CcspMessageException(CcspMessageException.ErrorType.InvalidLrc);
			}

			var realLrc = CalculateLrc(message.Substring(0, length - 2));

			if (realLrc != lrc)
			{
				throw new CcspMessageException(CcspMessageException.ErrorType.InvalidLrc);
			}

			MessageInfo msgInfo;
			// An unrecognised type is not an error: MessageType becomes Unknown and Fields stays
			// empty.
			MessageDictionary.TryGetValue(message.Substring(7,3), out msgInfo);
			if (null == msgInfo)
			{
				MessageType = MessageTypes.Unknown;
			}
			else
			{
				MessageType = msgInfo.MessageType;

				if (msgInfo.HasParameters)
				{
					// Skips the name and one separator, e.g. index 10 for IR and 11 for NAK. The
					// field text stops three characters before the end of the whole string.
					var fieldStart = 7 + msgInfo.MessageName.Length + 1;
					var fieldEnd = message.Length - fieldStart - 3;
					if (fieldEnd < 0)
						throw new CcspMessageException(CcspMessageException.ErrorType.InvalidLength);
					var fieldText = message.Substring(fieldStart, fieldEnd);

					var fieldMatches = FieldRegex.Matches(fieldText);

					foreach (Match fieldMatch in fieldMatches)
					{
						Fields.Add(fieldMatch.Value);
					}

					if (MessageType == MessageTypes.Nak)
					{
						// For every other message type, Error keeps its default value, Ok.
						if (Fields.Count != 1)
							throw new CcspMessageException(CcspMessageException.ErrorType.InvalidDataOrParameter, "Too few parameters for Nak");

						int errorNum;
						if (!int.TryParse(Fields[0], out errorNum))
							throw new CcspMessageException(CcspMessageException.ErrorType.InvalidDataOrParameter, "Could not parse Nak error code");

						// Numbers outside the enum, such as 5, are cast without a check.
						Error = (NakErrors)errorNum;
					}
				}
			}
		}
	}
}
