/*
 * Declares a disposable port-level transport. It opens a named port at a given speed with optional
 * RTS flow, then exchanges string messages and reads error log data.
 */
using System;

namespace CleanCash.Api.Interfaces
{
    /// <summary>
    /// None is 0, so a default-initialised value means no flow control.
    /// </summary>
    public enum CommunicatorFlow
    {
        None = 0,
        RTS = 1
    }
    //---------------------------------------------------------------------------
    //                                ICommunicator
    //---------------------------------------------------------------------------
    public interface ICommunicator : IDisposable
        {
        event OnErrLogReceivedHandler OnErrLogReceived;

            //---- communication property ----
            bool IsOpen { get; }

            //---- communication methods ----
            void CheckPortStatus();
        void Open(string portName, int speed, CommunicatorFlow flow);
            void Close();
        string ReadResponse();
            void SendMessage(string message);
        string SendMessageReadResponse(string message);
        string ReadErrorLog(string msg);
        string ReadPOSName(string msg);
        string ReadErrorLogStream();
    }
}
