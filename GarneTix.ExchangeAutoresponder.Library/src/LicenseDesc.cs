/*
 * Immutable result of one license check: whether a key file existed, whether it passed validation,
 * who it is registered to, the machine token used for the check, the license type and its expiry.
 */
using System;
using System.ComponentModel;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class LicenseDesc
    {
        /// <summary>
        /// The DefaultValue attributes only annotate designers and serializers; the constructor
        /// sets every property explicitly.
        /// </summary>
        [DefaultValue(false)]
        public bool IsPresent { get; private set; }
        [DefaultValue(false)]
        public bool IsValid { get; private set; }
        [DefaultValue(null)]
        public string RegisteredBy { get; private set; }
        public string ServerToken { get; private set; }
        [DefaultValue(LicenseType.DEMO)]
        public LicenseType Type { get;  private set; }
        public DateTime ExpiryDate { get; private set; }

        public LicenseDesc(bool present, bool valid, string registeredby, string token, LicenseType type, DateTime expiryDate)
        {
            this.IsPresent = present;
            this.IsValid = valid;
            this.RegisteredBy = registeredby;
            this.ServerToken = token;
            this.Type = type;
            this.ExpiryDate = expiryDate;
        }
    }
}
