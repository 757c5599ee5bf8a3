/*
 * Lets a field be tagged with a payments provider and its signature configuration. The non-generic
 * base exposes the NSPs value, the provider and the config, so code can read any tagged field
 * without knowing the generic arguments. The generic subclass fills these in from its constructor.
 */
using tornevo.Core.API.External.POS;
using tornevo.Core.API.External.POS.Services;
using System;
using Tlk.API.Licensing;

namespace tornevo.Core.ORM.Model.POS
{
    public class ProviderTypesAttributeBase : Attribute
    {
        public Enums.PaymentsNSPsEnum NSPs { get; protected set; }

        public IPaymentsProvider PaymentsProvider { get; protected set; }

        public IProviderSignatureConfig SignatureConfig { get; protected set; }

        public ProviderTypesAttributeBase()
        {

        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ProviderTypesAttribute<TPaymentsProvider, TProviderSignatureConfig>: ProviderTypesAttributeBase
        where TPaymentsProvider : IPaymentsProvider, new()
        where TProviderSignatureConfig : IProviderSignatureConfig, new()
    {
        public ProviderTypesAttribute(Enums.PaymentsNSPsEnum nSPs)
        {
            NSPs = nSPs;
            // Both instances come from parameterless constructors, so each materialized attribute
            // holds its own fresh objects.
            PaymentsProvider = new TPaymentsProvider();
            SignatureConfig = new TProviderSignatureConfig();
        }

    }
}
