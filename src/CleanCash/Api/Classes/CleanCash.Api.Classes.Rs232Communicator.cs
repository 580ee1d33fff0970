using System;
using System.IO.Ports;
using CleanCash.Api.Exceptions;
using CleanCash.Api.Interfaces;

namespace CleanCash.Api.Classes
{
	/// <summary>Rs232Communicator class.</summary>
	public class Rs232Communicator : ICommunicator, IDisposable
	{
		/// <summary>
		/// Ticks once a second and drives _timeCounter, which StartErrorRead uses as a wait of
		/// about 60 seconds.
		/// </summary>
		System.Timers.Timer _timer;
		private bool _disposed;

		/// <summary>
		/// Occurs when [on error log received].
		/// </summary>
		public event OnErrLogReceivedHandler OnErrLogReceived;

		// port handle
		/// <summary>
		/// The _port
		/// </summary>
		protected DisposeableSerialPort _port;

		/// <summary>Gets the timoute time for read.</summary>
		private const Int32 ReadTimeout = 500;
		/// <summary>Gets the timeout time for write.</summary>
		private const Int32 WriteTimeout = 500;

		/// <summary>Is the port open?</summary>
		public Boolean IsOpen {
			get {
				return ( _port != null && _port.IsOpen );
			}
		}

		/// <summary>Constructor.</summary>
		public Rs232Communicator()
		{
			this._disposed = false;
			_port	= null;
			_timer  = new System.Timers.Timer(1000);
			_timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_Elapsed);
		}
		private int _timeCounter = 0;
		private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// A value of -1 freezes the counter.
			if( _timeCounter == -1 )
				return;
			// Elapsed runs on a thread-pool thread, so this increment runs alongside the read loop
			// that checks the counter.
			++_timeCounter;
		}

		/// <summary>Dispose() calls Dispose(true).</summary>
		private void Dispose(Boolean disposing)
		{
			if(this._disposed) return;
			// On the finalizer path Close is skipped, so the port object is not touched there.
			if(disposing) {
				Close();
				_timer.Dispose();
			}
			this._disposed = true;
		}

		/// <summary>Deconstructor.</summary>
		~Rs232Communicator()
		{
			Dispose(false);
		}

		/// <summary>Checks whether the port is still open.</summary>
		public void CheckPortStatus()
		{
			if( this._disposed ) throw new ObjectDisposedException( GetType().FullName );
			if( _port == null ) throw new System.IO.IOException( "Port is closed." );
			try {
				_port.DtrEnable = false;
				_port.DtrEnable = true;
			} catch( System.IO.IOException ) {
				// Don't handle this exception "normally" because we
				// don't really want to close/reopen automatically as
				// this might hide some problems.
				DisposePort();
				// Since the port is disposed first, later calls find _port null and fail with
				// "Port is closed."
				throw;
			}
		}

		/// <summary>Opens a port.</summary>
		/// <param name="portName">Port name</param>
		/// <param name="speed">Port speed</param>
		/// <param name="flow">Flow control method</param>
		public void Open(String portName, Int32 speed, CommunicatorFlow flow)
		{
			if(this._disposed) throw new ObjectDisposedException(this.ToString());
			if(portName == null) throw new ArgumentNullException("portName");
			if(IsOpen) throw new InvalidOperationException("Port already open.");
			// This drops a port object that is no longer open, so a fresh one is built.
			if(_port != null) {
				DisposePort();
			}

			DisposeableSerialPort port = null;
			try {
				port = new DisposeableSerialPort( portName );
				port.BaudRate	= speed;
				port.DataBits	= 8;
				port.Parity		= Parity.None;
				port.StopBits	= StopBits.One;
				// Only CommunicatorFlow.RTS turns on hardware handshake. Every other value gets
				// none.
				port.Handshake	= (flow == CommunicatorFlow.RTS ? Handshake.RequestToSend : Handshake.None);
				// ReadLine throws TimeoutException after 500 ms without a '\r'.
				port.ReadTimeout = ReadTimeout;
				port.WriteTimeout = WriteTimeout;
				// Replies end in '\r', which ReadLine strips.
				port.NewLine = "\r";
				port.Open();
				port.DtrEnable = true;
				// This is set for RTS/CTS to let the server know we're ready,
				// if we're not using RTS/CTS the server expects RTS off.
				if( flow == CommunicatorFlow.None ) port.RtsEnable = true;
			} catch( Exception ) {
				// The half-built port is released, and _port stays as it was, so the object
				// remains closed.
				if( port != null ) {
					try { port.Dispose(); } catch( Exception ) {}
				}
				throw;
			}

			this._port = port;
		}

		/// <summary>Tries to close the port properly.</summary>
		public void Close()
		{
			if(this._disposed) throw new ObjectDisposedException( GetType().FullName );

			if(_port == null) {
				return;
			}

			try {
				if(_port.IsOpen) {
					// DTR is dropped before disposal. Errors are ignored so that disposal still
					// happens.
					_port.DtrEnable = false;
				}
			} catch(Exception) {}
			
			DisposePort();
		}

		/// <summary>IDisposable.Dispose(). Tries to close the port properly. Calls also system GC.SuppressFinalize()</summary>
		public void Dispose()
		{
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>Disposes the port.</summary>
		private void DisposePort() {
			try {
				_port.Dispose();
			} catch( Exception ) {}
            // This is reached even when Dispose fails, so _port always ends null.
            _port = null;
		}

		/// <summary>Reads one line from the port.</summary>
		/// <returns>The line read.</returns>
		public virtual String ReadResponse() {
			if(this._disposed) throw new ObjectDisposedException( GetType().FullName );
			if(_port == null || !_port.IsOpen) throw new InvalidOperationException("Attempting operation on closed port.");
			try {
				// A TimeoutException is not caught here, so the port stays open after a timeout.
				return _port.ReadLine();
			} catch( ObjectDisposedException e ) {
				// The port is already disposed, so only the reference is dropped.
				_port = null;
				throw new System.IO.IOException( "ReadResponse failed: ", e );
			} catch( System.UnauthorizedAccessException e ) {
				DisposePort();
				throw new System.IO.IOException( "ReadResponse could not access port", e );
			} catch( System.IO.IOException ) {
				DisposePort();
				throw;
			}
		}

		/// <summary>Sends a message to the port.</summary>
		/// <param name="message">The message to send.</param>
		public void SendMessage(String message)
		{
			if(this._disposed) throw new ObjectDisposedException( GetType().FullName );
			if(message == null) throw new ArgumentNullException("message");
			if(_port == null || !_port.IsOpen) throw new InvalidOperationException("Attempting operation on closed port.");

			try {
				// Stale input is discarded so the next read sees only the reply to this message.
				_port.DiscardInBuffer();
				_port.Write(message);
			} catch( ObjectDisposedException e ) {
				_port = null;
				throw new System.IO.IOException( "SendMessage failed: ", e );
			} catch( System.UnauthorizedAccessException e ) {
				DisposePort();
				throw new System.IO.IOException( "SendMessage could not access port", e );
			} catch( System.IO.IOException ) {
				DisposePort();
				throw;
			}
		}

		/// <summary>Sends a message to the port and waits for a reply.</summary>
		/// <param name="message">The message to send.</param>
		/// <returns>The reply to the message.</returns>
		public String SendMessageReadResponse(String message)
		{
			if(this._disposed) throw new ObjectDisposedException( GetType().FullName );
			if(message == null) throw new ArgumentNullException( "message" );
			if(_port == null || !_port.IsOpen) throw new InvalidOperationException( "Attempting operation on closed port." );
			SendMessage(message);
			return ReadResponse();
		}

		/// <summary>Sends a message to the port and waits for a reply.</summary>
		/// <param name="msg">The message to send.</param>
		/// <returns>The log reply to the message.</returns>
		public String ReadErrorLog(String msg)
		{
			if (this._disposed) throw new ObjectDisposedException(GetType().FullName);
			if (_port == null || !_port.IsOpen) throw new InvalidOperationException("Attempting operation on closed port.");
			if (msg == "" || msg == null) throw new ArgumentNullException("No message");
			SendMessage(msg);
			return ReadErrorResponse();
		}

		private string ReadErrorResponse()
		{
			String line = "";
			String ret  = "";
			String ack  = "#!#00E#ACK#2D";
			String end  = "\n### END ###";
			bool ackOk  = false;

			try
			{
				// Up to three lines are read looking for the exact ack. Other lines are discarded,
				// and a timeout propagates.
				for (int i = 0; i < 3; i++)
				{
					line = _port.ReadLine();
					if (line == ack)
					{
						ackOk = true;
						break;
					}
				}
			}
			catch (TimeoutException tout) {
				throw tout;
			}
			catch (Exception e) {
				throw e;
			}

			// With no ack, no log is read and "" is returned.
			if (!ackOk) return "";

			try
			{
				// Lines are joined without separators. The loop stops at the end marker, a blank
				// line or a timeout, and keeps what was gathered.
				do
				{
					line = _port.ReadLine();
					// The marker starts with "\n" because only '\r' ends a line.
					if (line == end)
						line = "";
					if (line != "")
						ret += line;
					if (line != "" && OnErrLogReceived != null)
							OnErrLogReceived();
				} while (line != "");
			}
			catch {} //End line timeout
			return ret;
		}

		/// <summary>
		/// This does the same ack exchange, then returns only the first line after it, or "" on
		/// timeout.
		/// </summary>
		string ReadResponsePOS() {
			String line = "";
			String ack  = "#!#00E#ACK#2D";
			bool ackOk  = false;
			
			try {
				for( int i = 0; i < 3; i++ ) {
					line = _port.ReadLine();
					if( line == ack ) {
						ackOk = true;
						break;
					}
				}
			}
			catch( TimeoutException tout ) {
				throw tout;
			}
			catch( Exception e ) {
				throw e;
			}

			if( ! ackOk ) return "";

			try {
				line = _port.ReadLine();
			} catch {}//End line timeout
			return line;
		}

		/// <summary>Tries to read an error log from the port and triggers OnErrLogReceived event after each line when they arrive through port.</summary>
		public String ReadErrorLogStream()
		{
			if (this._disposed) throw new ObjectDisposedException(GetType().FullName);
			if (_port == null || !_port.IsOpen) throw new InvalidOperationException("Attempting operation on closed port.");
			return StartErrorRead();
		}

		private String StartErrorRead()
		{
			String line = "";
			String ret = "";

			// The counter is reset before the timer starts, so the wait begins now.
			_timeCounter = 0;
			_timer.Start();
			
			// Each ReadLine blocks up to 500 ms. Polling continues until a non-empty line arrives
			// or 60 ticks pass.
			do
			{
				line = ReadLine();
				if (line != "")
				{
					ret += line;
				}
			} while (_timeCounter < 60 && line == "");

			_timer.Stop();

			if (_timeCounter >= 60)
			{
				return "";
			}

			if(line == "") return "";
			try 
			{
				// This restarts from the first line. For lines "A", "B", "C" the result is "ABC".
				ret = line;
				do
				{
					line = ReadLine();
					if (line != "")
					{
						ret += line; 
						// The event fires per line after the first, not for the first one.
						if (OnErrLogReceived != null)
							OnErrLogReceived();
					}
				} while (line != "");
			} catch {} //End line timeout

			return ret;
		}

		/// <summary>
		/// Every exception is swallowed into "", so a timeout, a blank line and a lost port look
		/// the same. The port is not disposed here.
		/// </summary>
		String ReadLine()
		{
			String line = "";
			try {
				line = _port.ReadLine();
			} catch (System.TimeoutException ) {
				return line;
			} catch (Exception ) {
				return line;	
			}
			return line;
		}

		/// <summary>
		/// Reads the POS name from port.
		/// </summary>
		/// <returns></returns>
		public String ReadPOSName(String msg)
		{
			if (this._disposed) throw new ObjectDisposedException(GetType().FullName);
			if (_port == null || !_port.IsOpen) throw new InvalidOperationException("Attempting operation on closed port.");
			if (msg == "" || msg == null) throw new ArgumentNullException("No message");
			SendMessage(msg);
			return ReadResponsePOS();
		}
	} // of Rs232Communicator class
} // of namespace CleanCash.Api.Classes
