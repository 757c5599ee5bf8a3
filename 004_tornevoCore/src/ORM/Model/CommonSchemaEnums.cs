/*
 * Small integer-backed enums for the ORM model: issue-state filters, exact or wildcard matching,
 * POS payment status and digital agreement status.
 */
using System.Linq.Expressions;

namespace tornevo.Core.ORM.Model
{
    public enum issue_state
    {
        all = 0,
        open = 1,
        closed = 2,
    }

    public enum MatchKindEnum
    {
        Exact = 0,
        Wildcard = 1
    }

    public enum PaymentPosStatusEnum
    {
        None = 0,
        Approved = 1,
    }

    public enum DigitalAgreementTypes
    {
        None = 0,

        Agreed = 1
    }
}
