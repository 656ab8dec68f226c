namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        #region Public Constants

        /// <summary>
        /// A constant, so the value is copied into callers when they are compiled.
        /// </summary>
        public const SslProtocols Tls12 = SslProtocols.Tls12;

        public const SslProtocols Tls11 = SslProtocols.Tls11;

        #endregion
    }
}
