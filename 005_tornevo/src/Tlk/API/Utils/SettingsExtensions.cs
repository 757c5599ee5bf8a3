/*
 * Reads a setting by key and returns it only when the stored object already is a T; otherwise it
 * returns default(T) with no conversion, so a stored string "5" read as int gives 0.
 */
using tornevo.Core;
using tornevo.Core.API.Utils;
using Octokit;
using System.Configuration;

namespace Tlk.API.Utils
{
    public static class SettingsExtensions
    {
        public static T Cast<T>(this ApplicationSettingsBase appsettings, string keyname)
        {
            object valobj = appsettings[keyname];
            if(valobj is T val)
                return val;
            return default;
        }
    }
}
