/*
 * Enums for customer status and type, API provider flags, digital agreement state, model field
 * types and widgets, and notifications, plus ITimeValue for a decimal value paired with a
 * timestamp.
 */
using System;

namespace DaltaVio.Model
{
    public enum CustomerStatusEnum
    {
        Unknown, FirmNotFound, NotValid, Deactivated, Former, Active
    }

    /// <summary>
    /// None is -1, which puts it below the 0 to 2 range of the other members.
    /// </summary>
    public enum CustomerTypeEnum : int
    {
        None = -1,
        Corporate = 0,
        Individual_Corporate = 1,
        Individual_Private = 2
    }

    public enum APIProviderEnum
    {
        Optional,
        Yes,
        No,
        PrimaryKey
    }

    public enum DigitalAgreementTypes
    {
        None,
        Agreed
    }

    public enum ModelTypes
    {
        Text,
        Currency
    }

    public enum ModelWidgets
    {
        TextEdit,
        Memoedit,
        LinkEdit
    }

    public enum NotificationKindEnum
    {
        MasterTableUpdate,
        ReleaseNotes
    }

    public enum NotificationStatusEnum
    {
        Pending = 0,
        Done = 100
    }

    public interface ITimeValue
    {
        DateTime TimeStamp { get; }
        decimal Value { get; }
    }
}
