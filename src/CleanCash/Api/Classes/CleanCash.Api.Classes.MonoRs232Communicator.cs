namespace CleanCash.Api.Classes
{
	/// <summary>MonoRs232Communicator class.
	/// The communicator CcspUnit.CommunicatorFactory creates on Unix and MacOSX. Mono's SerialPort
	/// reads CR-terminated lines with the read timeout as the .NET one does, so everything is
	/// inherited from Rs232Communicator.
	/// </summary>
	public class MonoRs232Communicator : Rs232Communicator
	{
	} // of MonoRs232Communicator class
} // of namespace CleanCash.Api.Classes
