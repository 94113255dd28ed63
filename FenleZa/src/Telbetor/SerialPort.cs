/*
 * Declares VendorID, an enum placed outside any namespace, and ISerialPort, an interface for
 * opening, reading and writing a serial port and adjusting its settings, which uses Parity and
 * StopBits from System.IO.Ports so callers can depend on the interface rather than a concrete port
 * class.
 */
using System;
using System.IO.Ports;

public enum VendorID
{
    Telbetor = 0x1834
}

namespace Telbetor
{
    public interface ISerialPort
    {
        void Open();

        void Close();

        void Write(byte[] buffer, int offset, int count);

        int Read(byte[] buffer, int offset, int count);


        void DiscardInBuffer();

        void DiscardOutBuffer();

        int BaudRate { get; set; }
        int BytesToRead { get; }
        int DataBits { get; set; }
        Boolean DtrEnable { get; set; }
        Boolean IsOpen { get; }
        Parity Parity { get; set; }
        String PortName { get; set; }
        int ReadTimeout { get; set; }
        Boolean RtsEnable { get; set; }
        StopBits StopBits { get; set; }

        /// <summary>
        /// Read-only flags; unlike the settings above they have no setters.
        /// </summary>
        bool CtsStatus { get; }
        bool DsrStatus { get; }
        bool RiStatus { get; }
        bool DcdStatus { get; }
    }
}
