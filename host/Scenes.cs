/*
 * The host's part: registers the project's scenes, each built in code by its builder, with the
 * assets made once for the run and the project's input settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static Assets Assets;
        public static Options Options;
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
        {
            { "Start", StartScene.Build }, { "Title", TitleScene.Build }, { "Game", GameScene.Build }, { "Debug", DebugScene.Build },
        };

        public static void Register(Options options)
        {
            Options = options;
            Assets = new Assets(options);
            Input.SetButton("Shoot", KeyCode.Space, KeyCode.JoystickButton0);
            Input.SetButton("Submit", KeyCode.Return, KeyCode.Space, KeyCode.JoystickButton0);
            Input.SetButton("Cancel", KeyCode.Escape, KeyCode.JoystickButton1);
            Input.SetAxis("Horizontal", new[] { KeyCode.LeftArrow, KeyCode.A }, new[] { KeyCode.RightArrow, KeyCode.D });
            Input.SetAxis("Vertical", new[] { KeyCode.DownArrow, KeyCode.S }, new[] { KeyCode.UpArrow, KeyCode.W });
            foreach (KeyValuePair<string, Action> scene in Builders)
            {
                Engine.RegisterScene(scene.Key, scene.Value);
            }
        }
    }
}
