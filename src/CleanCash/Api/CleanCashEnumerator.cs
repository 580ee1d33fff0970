using System;
using System.Collections.Generic;
using System.IO.Ports;

using CleanCash.Api.Classes;
using CleanCash.Api.Interfaces;

namespace CleanCash.API
{
    /// <summary>
    /// Finds the serial ports on which a unit answers.
    /// </summary>
    public static class CleanCashEnumerator
    {
        private const int ProbeSpeed = 9600;

        /// <summary>
        /// The port names, as SerialPort.GetPortNames gives them, on which a unit answers an
        /// identity request with an identity beginning "RIHTT". Each port gets one request; a port
        /// that can't be opened, stays silent or answers otherwise is skipped. Never null.
        /// </summary>
        public static List<string> GetCleanCashPorts()
        {
            List<string> ports = new List<string>();
            foreach (string port in SerialPort.GetPortNames())
            {
                using (PortProbe probe = new PortProbe())
                {
                    if (probe.AnswersIdentity(port))
                        ports.Add(port);
                }
            }
            return ports;
        }

        /// <summary>
        /// Opens the port through CcspUnit, so the platform's communicator is used, but sends a
        /// single request instead of SendMessageGetResponse's retry cycle.
        /// </summary>
        private class PortProbe : CcspUnit
        {
            internal bool AnswersIdentity(string port)
            {
                try
                {
                    using (ICommunicator comm = Open(port, ProbeSpeed, CommunicatorFlow.None))
                    {
                        CcspMessage reply = new CcspMessage(comm.SendMessageReadResponse(CcspComposer.ComposeIdentityRequest()));
                        return reply.MessageType == CcspMessage.MessageTypes.IdentityResponse
                            && reply.Fields.Count > 0 && reply.Fields[0].StartsWith("RIHTT");
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
