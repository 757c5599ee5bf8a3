/*
 * Bit-flag mail folders that combine by bitwise OR; All is zero, with no bits set.
 */
using System;

namespace tornevo.core.API;

[Flags]
public enum MailFolder
{
   All = 0,
   Announcements = 1 << 0, // 1
   ASP = 1 << 1, // 2
   WinForms = 1 << 2, // 4
   IDETools = 1 << 3, // 8
   Frameworks = 1 << 4, // 16

}
