// Test harness: each test starts the host afresh, with a fresh data folder and a fixed seed, and
// plays through keys as a player would.
using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Harness
    {
        public static readonly StringWriter Log = new StringWriter();

        /// <summary>Boots the host into its first scene with a new data folder (or the given one).</summary>
        public static Options Boot(Options options = null, string data = null)
        {
            options = options ?? new Options();
            options.Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Log.GetStringBuilder().Clear();
            // A new process starts with no listeners on the game's static events.
            foreach (Type type in typeof(App).Assembly.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsLiteral)
                    {
                        field.SetValue(null, null);
                    }
                }
            }
            Engine.Output = Log;
            Program.Boot(options);
            return options;
        }

        /// <summary>Runs key-script lines, as the host reads them.</summary>
        public static void Keys(params string[] lines)
        {
            foreach (string line in lines)
            {
                Program.Run(line);
            }
        }

        public static string Screen()
        {
            return ScreenText.Describe();
        }

        public static string Prefs(Options options)
        {
            PlayerPrefs.Save();
            return File.ReadAllText(Path.Combine(options.Data, "PlayerPrefs.txt"));
        }
    }
}
