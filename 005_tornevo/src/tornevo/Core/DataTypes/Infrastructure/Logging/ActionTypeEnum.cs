namespace tornevo.Core.DataTypes.Infrastructure.Logging
{
    /// <summary>
    /// The kind of action a user log entry records (UserActionLog.ActionType).
    /// </summary>
    public enum ActionTypeEnum
    {
        Undefined = 0,
    }
}
