/*
 * Checks whether a serial modem port can be opened with the settings from
 * AppConfig.SerialSettings. OpenPort builds the port through CreatePort, opens it and closes it
 * again, returning true or false. The last port built is kept in the static field mComPort.
 */
#region imports
using System;
using System.IO.Ports;
#endregion

public sealed class SerialPortOpener {
	#region private members
	private static SerialPort mComPort;
	#endregion
	#region constructor
	public SerialPortOpener() {
	}

	#endregion
	#region public methods
	public static bool OpenPort(string mPortName, int mPortBaudRate) {
		try {
			mComPort = CreatePort(mPortName, mPortBaudRate);
			mComPort.Open();

			return true;
		}
		catch (Exception ex) {
			FileLogger.Write("Port tidak aktif", ex.Message, ex);
			return false;
		}
		finally {
			// Runs on success too, so a port opened here is closed before OpenPort returns.
			if (mComPort != null) { mComPort.Close(); }
		}
	}

	/// <summary>
	/// A port with the modem's settings, not opened yet.
	/// </summary>
	public static SerialPort CreatePort(string mPortName, int mPortBaudRate) {
		SerialPort myPort = new SerialPort();
		myPort.PortName = mPortName;
		myPort.BaudRate = mPortBaudRate;
		myPort.DataBits = AppConfig.SerialSettings.MODEM_DATABITS;
		myPort.StopBits = StopBits.One;
		myPort.Parity = Parity.None;
		myPort.ReadBufferSize = AppConfig.SerialSettings.MODEM_PORTTEST_BUFFERSIZE;
		myPort.WriteBufferSize = AppConfig.SerialSettings.MODEM_PORTTEST_BUFFERSIZE;
		myPort.ReadTimeout = AppConfig.SerialSettings.MODEM_PORTTEST_TIMEOUT;
		myPort.WriteTimeout = AppConfig.SerialSettings.MODEM_PORTTEST_WRITETIMEOUT;
		myPort.Handshake = Handshake.RequestToSend;
		myPort.DtrEnable = true;
		myPort.RtsEnable = true;
		return myPort;
	}

	#endregion
}
