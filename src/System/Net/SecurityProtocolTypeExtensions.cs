namespace System.Net
{
    /// <summary>
    /// Gives named protocol constants inside System.Net, letting callers refer to them by version
    /// name.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        #region Public Constants

        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        /// <summary>
        /// Zero asks the runtime to choose the protocol, so no version is forced when this value is
        /// assigned.
        /// </summary>
        public const SecurityProtocolType SystemDefault = (SecurityProtocolType)0;

        #endregion
    }
}
