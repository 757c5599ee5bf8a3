/*
 * Describes one POS terminal of a payment provider and derives the provider details from the
 * attribute declared on the provider enum value. That attribute is looked up once and cached, and
 * the name, code and support properties all read from it. Protocol queries go to
 * PosTransactionManagers, and Describe renders a one-line summary for listings.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Networking;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Enums;
using System.ComponentModel;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.ProviderService.NSPs;

namespace tornevo.Core.Model.POS
{
    public class POSTerminal : IPOSTerminal<PaymentsNSPsEnum>
    {
        public POSTerminal(PaymentsNSPsEnum providerNSP)
        {
            this.ProviderNSP = providerNSP;
        }

        public POSTerminal()
        {
        }

        public Result Init()
        {
            var r = new Result();
            try
            {
            }
            catch (Exception ex)
            {
                r.AddException("Error initializing terminal", ex);
            }

            return r;
        }

        /// <summary>
        /// A terminal is supported exactly when no reason is reported. The reason is the
        /// attribute's IsEnabled item, so any non-null item means not supported.
        /// </summary>
        public virtual bool IsSupported => this.IsNotSupportedReason == null;

        public ResultItem? IsNotSupportedReason => this.GetAttributes().IsEnabled;

        public virtual string SourceCode { get; set; }

        public virtual string VirtualTerminalId { get; set; }

        public virtual string TerminalId { get; set; }

        public POSTerminalModel TerminalModel { get; set; }

        public PaymentsNSPsEnum ProviderNSP { get; set; }

        private PaymentsNSPsAttribute attributes { get; set; }

        /// <summary>
        /// Returns null while ProviderNSP is 0, so every property built on it needs a provider set
        /// first.
        /// </summary>
        public PaymentsNSPsAttribute GetAttributes()
        {
            // Cached on the first call; setting ProviderNSP later does not refresh it, and the
            // derived names keep describing the earlier provider.
            if (this.attributes is null && this.ProviderNSP != 0)
            {
                attributes = EnumUtils
                                            .GetEnumAttr<PaymentsNSPsAttribute, PaymentsNSPsEnum>(this.ProviderNSP, false);
            }
            return attributes;
        }

        /// <summary>
        /// HasFlag is true when all bits of the terminal's protocol are set in protocolType. A mask
        /// A|B with terminal protocol B gives true, and a terminal protocol of 0 gives true for any
        /// mask.
        /// </summary>
        public bool IsPOSProtocol(POSProtocolType protocolType)
        {
            return protocolType.HasFlag(this.GetEFTPOSAPIProtocol());
        }

        public POSProtocolType GetEFTPOSAPIProtocol()
        {
            return PosTransactionManagers.GetEFTPOSAPIProtocol(this);
        }
        public string ProviderNSPInternalCodeName => GetAttributes().ShortDescription;

        /// <summary>
        /// The provider code becomes text, so 7 becomes "7". The two parochos codes are nullable
        /// and yield null, not an empty string, when unset.
        /// </summary>
        public string ProviderNSPLicenseId => GetAttributes().PaymentProviderCode.ToString();

        public string ProviderParochosCode => GetAttributes().ProviderParochosCode?.ToString();

        public string ExpectedProviderParochosCode => GetAttributes().ExpectedProviderParochosCode?.ToString();

        public string ProviderNSPGreekFullName => GetAttributes().OtherDescription;

        public string ProviderNSPName => GetAttributes().Description;

        public virtual string CashRegisterId { get; set; }

        public bool Selected { get; set; }
        public NetworkEndPoint? IPAddress { get; set; }

        public short ExternalSystemIndex { get; set; }

        /// <summary>
        /// Builds a row from four parts passed to TextUtils.ToText with the " | " separator.
        /// Unselected rows use three spaces in place of "[x]" so columns line up, and a null
        /// register id shows as "-".
        /// </summary>
        public string Describe() => TextUtils.ToText(
            new string[]
            {
                this.Selected ? "[x]" : "   ", 
                this.ProviderNSPName, 
                this.TerminalId, 
                this.CashRegisterId ?? "-"
            }, " | ");

    }

}
