/*
 * Drives the static settings class from a console. A handler subscribed first prints each change
 * notification as form name, changed item and message. Each setter then passes a value and the
 * name of the form making the change.
 */
using System;
using static TelteFen.Tools.eNums;

namespace TelteFen.Tools.Example
{
    public class Program
    {
        public static void Main()
        {
            BaseSettings.SettingUpdated_EventHandler += (sender, e) =>
                Console.WriteLine($"{e.FormName}: {e.WhatChanged} {e.Message}");

            BaseSettings.SetAppVersion("1.0.0", "MainForm");
            BaseSettings.SetUpdateVersion("1.1.0", "UpdateForm");
            Console.WriteLine($"Update available: {BaseSettings.UpdateAvailable}");

            BaseSettings.SetLoggingLevel(LoggingLevel.Warning, "OptionsForm");
            Console.WriteLine($"Colours: {BaseSettings.LoggingLevelColor_Fore().Name} on {BaseSettings.LoggingLevelColor_Back().Name}");

            BaseSettings.SetStatusMessage("Ready", "MainForm");
            BaseSettings.SetProgBarMaxValue(8, "MainForm");
            // This value is past the maximum of 8 set just above, and the tests expect the maximum
            // to be raised to 11 first.
            BaseSettings.SetProgBarCurrentValue(10, "MainForm");
            BaseSettings.SetUserName("alice", "LoginForm");
            BaseSettings.SetLoggingDir("logs", "OptionsForm");
        }
    }
}
