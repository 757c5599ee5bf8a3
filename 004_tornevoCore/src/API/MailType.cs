/*
 * Mail states, one per item and not combinable, numbered Inbox 0 through Draft 3.
 */
namespace tornevo.core.API;

public enum MailType
{
   Inbox = 0,
   Deleted,
   Sent,
   Draft
}
