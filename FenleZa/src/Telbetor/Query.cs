using System.IO.Ports;
using System;

namespace Telbetor
{
    /// <summary>
    /// Delegate shapes for sending a query on a serial port and getting the reply bytes back.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// replyBytesExpected is an array of sizes; checkAndTrimCRC asks that the CRC be checked
        /// and removed from the reply.
        /// </summary>
        public delegate Byte[] SimpleQueryDelegate(
            ISerialPort serialPort,
            Byte[] query,
            int[] replyBytesExpected,
            Boolean checkAndTrimCRC );

        /// <summary>
        /// Like the simple form, but adds timeout, delay and a double-byte protocol switch.
        /// </summary>
        public delegate Byte[] AdvancedQueryDelegate(
            ISerialPort serialPort,
            Byte[] query,
            int[] replyBytesExpected,
            int timeout,
            int delay,
            Boolean checkAndTrimCRC,
            Boolean doubleByteProtocol);
    }

    public class QueryWithCallback : Query
    {
        /// <summary>
        /// Delegate that will be called when additional bytes are received.
        /// </summary>
        /// <param name="data">recived bytes.</param>
        /// <returns>true if query should end.</returns>
        public delegate Boolean ReadCallback(Byte[] data);

        /// <summary>
        /// Delegate to that will be invoked when query is made.
        /// </summary>
        /// <param name="serialPort">used port.</param>
        /// <param name="query">query bytess to send.</param>
        /// <param name="readCallback">Read Callback.</param>
        public delegate void QueryDelegateWithCallback(
            ISerialPort serialPort,
            Byte[] query,
            ReadCallback readCallback);
    }
}
