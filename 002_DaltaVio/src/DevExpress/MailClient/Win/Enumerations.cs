/*
 * Small value sets for mail client entities: currency, contact title and type, task status and
 * category, dialog role, RelativeEnum and customer gender.
 */
namespace DevExpress.MailClient.Win {
    public enum Currency { Euro }


    public enum ContactTitle { None, Dr, Miss, Mr, Mrs, Ms, Prof }
    public enum ContactType { Male, Female, Company, Internal, None, Private }


    public enum TaskStatus { NotStarted, InProgress, Completed, WaitingOnSomeoneElse, Deferred }
    public enum TaskCategory { HouseChores, Shopping, Office }
    public enum DialogRole { New, Edit }


    public enum RelativeEnum { Cancel, Credit }

    public enum CustomerGender { Male, Female }
}
