/*
 * Keeps application-wide settings in static fields and reports changes through one shared static
 * event. Most setters store the new value and then raise that event with the calling form's name
 * and a tag naming the setting, so listeners can react to just the settings they care about. Some
 * setters also put the new value in the event message. The version setters depend on each other,
 * the progress bar setters keep the maximum above the current value, and the logging level is
 * mapped to a pair of display colours.
 */
using System;
using static TelteFen.Tools.eNums;
using System.Drawing;

namespace TelteFen.Tools
{
    public class BaseSettings
    {
        #region Updated Stuff
        /// <summary>
        /// The parameterless constructor sets an empty message and the current local time. The
        /// other constructors chain to it and then overwrite the message, then the timestamp, so
        /// whatever is not passed keeps those defaults.
        /// </summary>
        public class TimeStampedEventArgs : EventArgs
        {
            protected string _message;
            protected DateTime _timestamp;

            public string Message
            { get => _message; set => _message = value; }
            public DateTime TimeStamp
            { get => _timestamp; set => _timestamp = value; }

            public TimeStampedEventArgs()
            {
                _message = "";
                _timestamp = DateTime.Now;
            }
            public TimeStampedEventArgs(string message) : this()
            {
                _message = message;
            }
            public TimeStampedEventArgs(string message, DateTime timestamp) : this(message)
            {
                _timestamp = timestamp;
            }

        }

        /// <summary>
        /// The two-argument constructor chains to this(), so its message is empty. The message
        /// constructors chain to the base type instead, so they set the form name and the
        /// changed-setting tag themselves.
        /// </summary>
        public class TelteFen_EventArgs : TimeStampedEventArgs
        {
            protected string _whatChanged;
            protected string _formName;

            public string WhatChanged
            { get => _whatChanged; set => _whatChanged = value; }
            public string FormName
            { get => _formName; set => _formName = value; }

            public TelteFen_EventArgs()
            {
                _whatChanged = "";
                _formName = "";
            }
            public TelteFen_EventArgs(string formName, string whatChanged) : this()
            {
                _formName = formName;
                _whatChanged = whatChanged;
            }
            public TelteFen_EventArgs(string formName, string whatChanged, string message) : base(message)
            {
                _formName = formName;
                _whatChanged = whatChanged;
            }
            public TelteFen_EventArgs(string formName, string whatChanged, string message, DateTime timestamp) : base(message, timestamp)
            {
                _formName = formName;
                _whatChanged = whatChanged;
            }
        }

        /// <summary>
        /// When the event is raised through OnSettingsUpdated, sender is always null, so handlers
        /// must read the form name and tag from the event args.
        /// </summary>
        public delegate void SettingsUpdateHandler(object sender, TelteFen_EventArgs e);
        #endregion

        #region Update Version
        private static string _updateVersion = "";
        private static string _currentVersion = "";
        private static bool _updateAvailable = false;

        public static string UpdateVersion
        {
            get { return _updateVersion; }
        }

        public static void SetUpdateVersion(string value, string formName)
        {
            _updateVersion = value;

            // The update version is stored even when no event follows. An update is flagged only
            // when both versions are longer than two characters and differ. For example, app
            // "1.2.0" with update "1.3.0" raises both events. A match or a short string raises
            // nothing and leaves _updateAvailable as it was rather than clearing it.
            if (_currentVersion != _updateVersion && _updateVersion.Length > 2 && _currentVersion.Length > 2)
            {
                _updateAvailable = true;
                OnSettingsUpdated(new TelteFen_EventArgs(formName, "UpdateVersion"));
                OnSettingsUpdated(new TelteFen_EventArgs(formName, "UpdateAvailable"));
            }
        }

        public static string AppVersion
        {
            get { return _currentVersion; }
        }
        public static void SetAppVersion(string value, string formName)
        {
            _currentVersion = value;
            // Copying the app version into the update version removes any earlier difference.
            // SetAppVersion therefore has to run before SetUpdateVersion, or it overwrites the
            // update value. It does not clear _updateAvailable.
            _updateVersion = value;
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "AppVersion"));
        }

        public static bool UpdateAvailable
        {
            get { return _updateAvailable; }
        }
        /// <summary>
        /// No event is raised here, so listeners are not told when the flag changes.
        /// </summary>
        public static void SetUpdateAvailable(bool value) 
        {
            _updateAvailable = value;
        }
        #endregion

        #region Logging
        /// <summary>
        /// Until SetLoggingLevel is called, the level is Fatal.
        /// </summary>
        private static LoggingLevel _logLevel = LoggingLevel.Fatal;
        public static LoggingLevel LoggingLevel
        {
            get { return _logLevel; }
        }
        public static void SetLoggingLevel(LoggingLevel value, string formName)
        {
            _logLevel = value;
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "LogLevel"));
        }

        /// <summary>
        /// A level outside the six listed cases keeps the black default. Use this with
        /// LoggingLevelColor_Fore so text stays readable, for example white on green for Fatal and
        /// black on yellow for Error.
        /// </summary>
        public static Color LoggingLevelColor_Back()
        {
            Color c = Color.Black;
            switch (_logLevel)
            {
                case LoggingLevel.Fatal:
                    c = Color.Green;
                    break;
                case LoggingLevel.Error:
                    c = Color.Yellow;
                    break;
                case LoggingLevel.Warning:
                    c = Color.Orange;
                    break;
                case LoggingLevel.Info:
                    c = Color.Violet;
                    break;
                case LoggingLevel.Debug:
                    c = Color.Blue;
                    break;
                case LoggingLevel.Trace:
                    c = Color.Black;
                    break;
            }
            return c;
        }
        public static Color LoggingLevelColor_Fore()
        {
            Color c = Color.Black;
            switch (_logLevel)
            {
                case LoggingLevel.Fatal:
                    c = Color.White;
                    break;
                case LoggingLevel.Error:
                    c = Color.Black;
                    break;
                case LoggingLevel.Warning:
                    c = Color.Black;
                    break;
                case LoggingLevel.Info:
                    c = Color.Black;
                    break;
                case LoggingLevel.Debug:
                    c = Color.White;
                    break;
                case LoggingLevel.Trace:
                    c = Color.White;
                    break;
            }
            return c;
        }
        #endregion

        #region StatusMessage
        private static string _statusMsg = "";
        public static string StatusMessage
        {
            get { return _statusMsg; }
        }
        public static void SetStatusMessage(string value, string formName)
        {
            _statusMsg = value;
            // The new status text is also sent as the event message, so handlers do not need to
            // read StatusMessage.
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "StatusMessage", _statusMsg));
        }
        #endregion

        #region ProgBar
        private static int _progressBarMaxValue = 0;
        public static int ProgBarMaxValue
        {
            get { return _progressBarMaxValue; }
        }
        public static void SetProgBarMaxValue(int value, string formName)
        {
            _progressBarMaxValue = value;
            // The new maximum is sent as decimal text in the event message.
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "ProgressBarMax", _progressBarMaxValue.ToString()));
        }

        private static int _progressBarCurrentValue = 0;
        public static int ProgBarCurrentValue
        {
            get { return _progressBarCurrentValue; }
        }
        public static void SetProgBarCurrentValue(int value, string formName)
        {
            // If the value is above the maximum, the maximum is first raised to value + 1, which
            // sends a ProgressBarMax event with "SetProgBarCurrentValue" as the form name before
            // the value event. For example, max 10 and value 12 give max 13 and then value 12. A
            // value equal to the maximum leaves it unchanged.
            if (_progressBarMaxValue < value)
            {
                SetProgBarMaxValue(value + 1, "SetProgBarCurrentValue");
            }
            _progressBarCurrentValue = value;
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "ProgressBarValue", _progressBarCurrentValue.ToString()));
        }
        #endregion


        private static string _userName = "";
        public static string UserName
        {
            get { return _userName; }
        }
        public static void SetUserName(string value, string formName)
        {
            _userName = value;
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "UserName", _userName));
        }

        private static string _logDir = "";
        public static string LoggingDir
        {
            get { return _logDir; }
        }
        public static void SetLoggingDir(string value, string formName)
        {
            _logDir = value;
            OnSettingsUpdated(new TelteFen_EventArgs(formName, "LoggingDir", _logDir));
        }

        /// <summary>
        /// Handlers run on the calling thread before this returns. When nothing is subscribed, this
        /// does nothing.
        /// </summary>
        public static void OnSettingsUpdated(TelteFen_EventArgs e)
        {
            SettingUpdated_EventHandler?.Invoke(null, e);
        }

        public static event SettingsUpdateHandler? SettingUpdated_EventHandler;
    }
}
