/*
 * Checks the static settings class through its setters and properties. Capture subscribes a
 * recording handler only while one action runs and returns the notifications raised, in order.
 * Changes flattens each notification to form:item:message so a whole sequence is compared in one
 * assert. The settings keep their state between tests, so tests that depend on the update flag or
 * progress maximum set it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static TelteFen.Tools.BaseSettings;
using Level = TelteFen.Tools.eNums.LoggingLevel;

namespace TelteFen.Tools.Tests
{
    /// <summary>
    /// BaseSettings is static, so all its tests stay in this one class, which xunit runs serially.
    /// </summary>
    public class BaseSettingsTests
    {
        /// <summary>
        /// Gathers the sender of every notification seen by any capture in one test; xunit makes a
        /// new instance per test, so it starts empty.
        /// </summary>
        private readonly List<object?> _senders = new List<object?>();

        private List<TelteFen_EventArgs> Capture(Action action)
        {
            var events = new List<TelteFen_EventArgs>();
            SettingsUpdateHandler handler = (sender, e) =>
            {
                _senders.Add(sender);
                events.Add(e);
            };
            SettingUpdated_EventHandler += handler;
            try
            {
                action();
            }
            finally
            {
                // Unsubscribing in finally keeps the handler from outliving the capture even if
                // the action throws, so later tests do not record into a stale list.
                SettingUpdated_EventHandler -= handler;
            }
            return events;
        }

        /// <summary>
        /// An empty message leaves a trailing colon, as in Updater:UpdateVersion: below.
        /// </summary>
        private static string[] Changes(List<TelteFen_EventArgs> events)
        {
            return events.Select(e => $"{e.FormName}:{e.WhatChanged}:{e.Message}").ToArray();
        }

        [Fact]
        public void VersionCheck_NewerUpdateSetsFlagAndRaisesBothEvents()
        {
            // Clears a flag earlier tests may have left set, so the assertion can pass only if
            // this update sets it.
            SetUpdateAvailable(false);
            SetAppVersion("1.0.0", "Main");

            var events = Capture(() => SetUpdateVersion("1.1.0", "Updater"));

            Assert.Equal(new[] { "Updater:UpdateVersion:", "Updater:UpdateAvailable:" }, Changes(events));
            Assert.Equal("1.0.0", AppVersion);
            Assert.Equal("1.1.0", UpdateVersion);
            Assert.True(UpdateAvailable);
            SetUpdateAvailable(false);
            Assert.False(UpdateAvailable);
        }

        /// <summary>
        /// Covers an equal version, a shorter update string and an empty app version. None should
        /// set the flag or raise anything, yet the update version is still stored.
        /// </summary>
        [Theory]
        [InlineData("1.0.0", "1.0.0")]
        [InlineData("1.0.0", "10")]
        [InlineData("", "1.1.0")]
        public void VersionCheck_EqualShortOrNoAppVersionRaisesNothing(string appVersion, string updateVersion)
        {
            SetAppVersion(appVersion, "Main");
            SetUpdateAvailable(false);

            var events = Capture(() => SetUpdateVersion(updateVersion, "Updater"));

            Assert.Empty(events);
            Assert.Equal(updateVersion, UpdateVersion);
            Assert.False(UpdateAvailable);
        }

        [Fact]
        public void LoggingLevel_StoresLevelRaisesEventAndGivesColours()
        {
            var events = Capture(() => SetLoggingLevel(Level.Warning, "Options"));

            Assert.Equal(new[] { "Options:LogLevel:" }, Changes(events));
            Assert.Equal(Level.Warning, BaseSettings.LoggingLevel);
            Assert.Equal("Orange", LoggingLevelColor_Back().Name);
            Assert.Equal("Black", LoggingLevelColor_Fore().Name);
        }

        /// <summary>
        /// The undefined value 99 is expected to fall back to black on black.
        /// </summary>
        [Theory]
        [InlineData(Level.Fatal, "Green", "White")]
        [InlineData(Level.Error, "Yellow", "Black")]
        [InlineData(Level.Warning, "Orange", "Black")]
        [InlineData(Level.Info, "Violet", "Black")]
        [InlineData(Level.Debug, "Blue", "White")]
        [InlineData(Level.Trace, "Black", "White")]
        [InlineData((Level)99, "Black", "Black")]
        public void LoggingLevel_EachLevelHasItsColourPair(Level level, string back, string fore)
        {
            SetLoggingLevel(level, "Options");

            Assert.Equal(back, LoggingLevelColor_Back().Name);
            Assert.Equal(fore, LoggingLevelColor_Fore().Name);
        }

        [Fact]
        public void StatusMessage_StoresTextAndSendsItAsMessage()
        {
            var events = Capture(() => SetStatusMessage("Loading", "Main"));

            Assert.Equal(new[] { "Main:StatusMessage:Loading" }, Changes(events));
            Assert.Equal("Loading", StatusMessage);
        }

        [Fact]
        public void ProgressBar_ValuePastMaximumRaisesMaximumFirst()
        {
            // For a maximum of 8 and a value of 10, the maximum is expected to become 11, one past
            // the value. That notification carries the setter's own name and comes before the
            // value notification.
            var events = Capture(() =>
            {
                SetProgBarMaxValue(8, "Main");
                SetProgBarCurrentValue(10, "Main");
            });

            Assert.Equal(new[]
            {
                "Main:ProgressBarMax:8",
                "SetProgBarCurrentValue:ProgressBarMax:11",
                "Main:ProgressBarValue:10"
            }, Changes(events));
            Assert.Equal(11, ProgBarMaxValue);
            Assert.Equal(10, ProgBarCurrentValue);
        }

        [Fact]
        public void ProgressBar_ValueAtMaximumLeavesMaximum()
        {
            SetProgBarMaxValue(8, "Main");

            // A value equal to the maximum raises only the value notification.
            var events = Capture(() => SetProgBarCurrentValue(8, "Main"));

            Assert.Equal(new[] { "Main:ProgressBarValue:8" }, Changes(events));
            Assert.Equal(8, ProgBarMaxValue);
        }

        [Fact]
        public void UserName_StoresNameAndSendsItAsMessage()
        {
            var events = Capture(() => SetUserName("alice", "Login"));

            Assert.Equal(new[] { "Login:UserName:alice" }, Changes(events));
            Assert.Equal("alice", UserName);
        }

        [Fact]
        public void LoggingDir_StoresDirectoryAndSendsItAsMessage()
        {
            var events = Capture(() => SetLoggingDir("/var/log/app", "Options"));

            Assert.Equal(new[] { "Options:LoggingDir:/var/log/app" }, Changes(events));
            Assert.Equal("/var/log/app", LoggingDir);
        }

        [Fact]
        public void ChangeEvent_ReachesEverySubscriberWithNullSender()
        {
            var stamp = new DateTime(2020, 5, 1, 12, 0, 0);
            var args = new TelteFen_EventArgs("Main", "Custom", "hello", stamp);

            List<TelteFen_EventArgs> inner = new List<TelteFen_EventArgs>();
            // Nested captures keep two handlers subscribed at once, and both must get the same
            // argument object.
            var outer = Capture(() => inner = Capture(() => OnSettingsUpdated(args)));

            Assert.Same(args, Assert.Single(outer));
            Assert.Same(args, Assert.Single(inner));
            // There is one entry per handler call, and both are null because the notification is
            // raised without a sender.
            Assert.Equal(new object?[] { null, null }, _senders);
            Assert.Equal(new[] { "Main:Custom:hello" }, Changes(inner));
            Assert.Equal(stamp, inner[0].TimeStamp);
        }
    }
}
