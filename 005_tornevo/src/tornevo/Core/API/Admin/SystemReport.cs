/*
 * Collects a snapshot of the installation owner, application version, machine, runtime and culture
 * settings, and renders chosen properties as Markdown lines. GetSystemReport fills what it can
 * read directly. The exception, CPU, RAM, user settings, recent actions, paths and user message
 * stay null for the caller to set. PropertiesToList then turns a selected set of properties into
 * bold-labelled lines.
 */
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.Registration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace tornevo.Core.API.Admin
{
    public class SystemReport
    {
        [Description("Owner Name")]
        public string OwnerName { get; set; }

        [Description("Owner VAT")]
        public string OwnerVAT { get; set; }

        [Description("Exception")]
        public string? Exception { get; set; } = null;

        [Description("Timestamp")]
        public DateTime Timestamp { get; set; }

        [Description("Application Version")]
        public string ApplicationVersion { get; set; }

        [Description("Operating System")]
        public string OSVersion { get; set; }

        [Description("Default System Encoding")]
        public string DefaultSystemEncoding { get; set; }

        [Description("Machine Name")]
        public string MachineName { get; set; }

        [Description("DotNet Version")]
        public string DotNetVersion { get; set; }

        [Description("CPU Info")]
        public string CPUInfo { get; set; } = null;

        public string RAM { get; set; } = null;

        [Description("User Settings")]
        public Dictionary<string, string>? UserSettings { get; set; } = null;

        [Description("Recent Actions")]
        public List<string>? RecentActions { get; set; } = null;

        [Description("Screenshot Path")]
        public string? ScreenshotPath { get; set; } = null;

        [Description("Report Path")]
        public string? ReportPath { get; set; } = null;

        [Description("Markdown Path")]
        public string? MarkdownPath { get; set; } = null;

        [Description("Log File Path")]
        public string? LogFilePath { get; set; } = null;

        [Description("User Message")]
        public string? UserMessage { get; set; } = null;

        [Description("Current Culture (Name)")]
        public string CurrentCulture { get; set; }

        [Description("Current Culture (LCID)")]
        public int CurrentCultureLCID { get; set; }

        [Description("UI Culture (Name)")]
        public string UICulture { get; set; }

        [Description("UI Culture (LCID)")]
        public int UICultureLCID { get; set; }

        public static SystemReport GetSystemReport()
        {
            // The timestamp comes from Configuration.Now, the OS and runtime from Environment, and
            // the encoding from Encoding.Default's WebName. Each culture is recorded both by name
            // and by LCID.
            return new SystemReport
            {
                OwnerName = UserRegInfo.InstallationName,
                OwnerVAT = UserRegInfo.OwnerAFM,
                Timestamp = Configuration.Now,
                ApplicationVersion = Configuration.PublishVersion,
                MachineName = Environment.MachineName,
                DotNetVersion = Environment.Version.ToString(),
                OSVersion = Environment.OSVersion.ToString(),
                DefaultSystemEncoding = Encoding.Default.WebName,
                CurrentCulture = System.Globalization.CultureInfo.CurrentCulture.Name,
                CurrentCultureLCID = System.Globalization.CultureInfo.CurrentCulture.LCID,
                UICulture = System.Globalization.CultureInfo.CurrentUICulture.Name,
                UICultureLCID = System.Globalization.CultureInfo.CurrentUICulture.LCID
            };
        }

        public List<string> PropertiesToList()
        {
            // The false flag and the listed selectors are passed to GetPropertiesInfo, which
            // decides the key and value pairs. Nothing here reads the Description attributes
            // directly.
            var properties = this.GetPropertiesInfo(false, p => p.OSVersion,
                p => p.DefaultSystemEncoding,
                p => p.MachineName,
                p => p.DotNetVersion,
                p => p.CPUInfo,
                p => p.RAM,

                p => p.CurrentCulture,
                p => p.CurrentCultureLCID,
                p => p.UICulture,
                p => p.UICultureLCID);
            // Each pair becomes one Markdown line with a bold label, so key A with value B gives
            // "**A:** B". A null value leaves nothing after the label.
            return properties.SelectToList(p => $"**{p.Key}:** {p.Value}");
        }
    }
}
