/*
 * Provides one lazily built settings object that starts with defaults and notifies subscribers
 * after each file load.
 */
using System;
using Brilara.Honeypot.Classes;

namespace Brilara.Honeypot.Engine.Classes
{
    internal sealed class GlobalSettings : Settings
    {
        /// <summary>
        /// Lazy defaults to thread-safe creation, so concurrent first reads of Instance still build
        /// one object.
        /// </summary>
        private static readonly Lazy<GlobalSettings> instance = new Lazy<GlobalSettings>(() =>
        {
            return new GlobalSettings();
        });

        public event EventHandler OnSettingsLoaded;

        public static GlobalSettings Instance
        {
            get
            {
                return instance.Value;
            }
        }

        private GlobalSettings()
        {
            SetDefaultValues();
        }

        public override void LoadFromFile(string path)
        {
            base.LoadFromFile(path);
            // Raised only after the base load returns; if it throws, subscribers get no
            // notification.
            OnSettingsLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
