using System;
using System.CodeDom.Compiler;
using System.Dynamic;
using System.Xml.Serialization;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA
{
    [Serializable]
    [GeneratedCode("xsd", "4.8.9032.0")]
    [XmlType(IncludeInSchema =false)]
    public enum ItemsChoiceType
    {
        authenticationCode,
        cancellationMark,
        classificationMark,
        errors,
        invoiceMark,
        invoiceUid,
        paymentMethodMark,
        qrUrl,
        receptionEmails,
        receptionProviders
    }
}
