/*
 * The host: the part Unity plays for this project. It reads the options (the fields Unity would
 * read from a scene or asset), builds the scenes in code, runs frames at 60 a second on the key
 * script read from standard input, and prints what the game logs and shows.
 */
using System;
using System.Globalization;
using System.IO;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace Host
{
    public class Options
    {
        public Platform Platform = Platform.Standalone;
        public bool SpecialEvent;
        public bool SpecialEventLines;
        public bool LogStats;
        public GameMode Mode = GameMode.Normal;
        public bool GifCapture;
        public bool GodMode;
        public int Seed = 1;
        public string Data = "game-data";
        public string Scene = "Start";

        public static Options Parse(string[] args)
        {
            Options o = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--platform": o.Platform = Enum.Parse<Platform>(args[++i], true); break;
                    case "--special-event": o.SpecialEvent = true; break;
                    case "--special-event-lines": o.SpecialEventLines = true; break;
                    case "--log-stats": o.LogStats = true; break;
                    case "--mode": o.Mode = Enum.Parse<GameMode>(args[++i], true); break;
                    case "--gif-capture": o.GifCapture = true; break;
                    case "--god-mode": o.GodMode = true; break;
                    case "--seed": o.Seed = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--data": o.Data = args[++i]; break;
                    case "--scene":
                        o.Scene = args[++i];
                        if (!Scenes.Builders.ContainsKey(o.Scene))
                        {
                            throw new ArgumentException("unknown scene " + o.Scene);
                        }
                        break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return o;
        }
    }

    public static class Program
    {
        public static Options Current;

        public static int Main(string[] args)
        {
            Options options;
            try
            {
                options = Options.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: dotnet run --project host -- [--platform NAME] [--special-event] [--special-event-lines] [--log-stats] [--mode NAME] [--gif-capture] [--god-mode] [--seed N] [--data DIR] [--scene NAME] < keys.txt");
                return 2;
            }
            Boot(options);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Run(line))
                {
                    break;
                }
            }
            Engine.Shutdown();
            return 0;
        }

        /// <summary>Starts the engine afresh with these options and loads the first scene.</summary>
        public static void Boot(Options options)
        {
            Current = options;
            Engine.Reset(Path.GetFullPath(options.Data), options.Seed);
            Scenes.Register(options);
            Engine.LoadScene(options.Scene);
        }

        public static void Frames(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Step();
            }
        }

        /// <summary>One command of the key script; false ends the run. A press takes two frames: down, then up.</summary>
        public static bool Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            switch (words[0])
            {
                case "wait":
                    Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return true;
                case "press":
                    // As the Windows player: Alt+Enter switches between full screen and window, and the game gets no Return.
                    KeyCode[] keys = Array.ConvertAll(words[1..], w => Enum.Parse<KeyCode>(w, true));
                    bool alt = Array.Exists(keys, k => k == KeyCode.LeftAlt || k == KeyCode.RightAlt);
                    foreach (KeyCode key in keys)
                    {
                        if (alt && key == KeyCode.Return)
                        {
                            Screen.fullScreen = !Screen.fullScreen;
                            continue;
                        }
                        Input.Press(key);
                    }
                    Frames(2f / 60f);
                    return true;
                case "touch":
                    Input.Tap();
                    Frames(2f / 60f);
                    return true;
                case "cheat":
                    // Stands in for running a cheat tool against the game: each live detector of that kind reports it.
                    Type detector = words[1] switch
                    {
                        "injection" => typeof(InjectionDetector),
                        "speedhack" => typeof(SpeedHackDetector),
                        "obscured" => typeof(ObscuredCheatingDetector),
                        _ => throw new ArgumentException("unknown cheat " + words[1]),
                    };
                    foreach (Detector found in UnityEngine.Object.FindObjectsOfType(detector))
                    {
                        found.Detect();
                    }
                    return true;
                case "screen":
                    Console.Out.Write(ScreenText.Describe());
                    return true;
                case "quit":
                    return false;
                default:
                    Console.Error.WriteLine("unknown command: " + line);
                    return true;
            }
        }
    }
}
