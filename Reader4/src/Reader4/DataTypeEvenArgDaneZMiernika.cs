namespace Reader4
{
    /// <summary>
    /// Tells whether incoming data came from the meter or a client.
    /// </summary>
    public enum  DataTypeEvenArgDaneZMiernika{
        wynikiZMienrika,
        /// <summary>
        /// Klient wyslak Dane
        /// </summary>
        klient
    }
}
