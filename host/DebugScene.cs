/*
 * The host's part: the Debug scene (--scene Debug), built in code. The dialogue line checker with
 * its buttons for the next menu-button line (the Title scene's assets) and the next random line,
 * the quick language switch, the dialogue box they show lines in, and the Test* components.
 * Nothing here reads App.instance, so the scene stands alone: no App is booted. Arrow keys move
 * between the buttons, Return presses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class DebugScene
    {
        public static void Build()
        {
            GameObject camera = Host.Build.Obj("Main Camera");
            camera.tag = "MainCamera";
            camera.Add<Camera>();

            GameObject canvas = Host.Build.Obj("Canvas", null, true);
            canvas.Add<Canvas>();

            GameObject box = Host.Build.Obj("DialogueBox", canvas.transform, true);
            GameObject portrait = Host.Build.Obj("Portrait", box.transform, true);
            GameObject text = Host.Build.Obj("DialogueText", box.transform, true);
            box.Add<DialogueManager>().Set("cImage", portrait.Add<Image>(), "cAnimator", portrait.Add<Animator>(),
                "cText", text.Add<Text>(), "textBackground", box.Add<Image>(),
                "textBorder", Host.Build.Obj("Border", box.transform, true).Add<Image>(), "testTextStrings", true);

            RandomDialogueLines[] randomLines =
            {
                Lines("DL_GREETING_", 4), Lines("DL_NEXTSECTOR_", 4), Lines("DL_GAMEOVERGOOD_", 4),
                Lines("DL_GAMEOVERBAD_", 4), Lines("DL_GAMEOVERGOOD_EVENT_", 3), Lines("DL_GAMEOVERBAD_EVENT_", 3),
            };
            GameObject checkerObject = Host.Build.Obj("DialogueStringLengthChecker", canvas.transform, true);
            DialogueStringLengthChecker checker = checkerObject.Add<DialogueStringLengthChecker>();
            checker.printCurrent = checkerObject.Add<Text>();
            checker.buttonLines = Scenes.Assets.ButtonLines;
            checker.randomLines = randomLines;

            QuickChangeLanguage language = canvas.Add<QuickChangeLanguage>();
            language.languages = new[] { "English", "Japanese" };

            GameObject first = Button(canvas, "NextButtonLine", "NEXT BUTTON LINE", checker.ShowNextButtonLine);
            Button(canvas, "NextRandomLine", "NEXT RANDOM LINE", checker.ShowNextRandomLine);
            Button(canvas, "NextLanguage", "NEXT LANGUAGE", language.NextLanguage);

            // Test components: two objects that remove themselves at Start, a define check that
            // logs, and the input readout's text.
            Host.Build.Obj("DefineSymbols", canvas.transform, true).Add<TestDefineSymbols>();
            Host.Build.Obj("PlatformName", canvas.transform, true).Add<TestShowPlatform>();
            canvas.Add<TestSwitchPlatformDefine>();
            GameObject input = Host.Build.Obj("InputReadout", canvas.transform, true);
            input.Add<TestShowInput>().testText = input.Add<Text>();

            GameObject events = Host.Build.Obj("EventSystem");
            EventSystem system = events.Add<EventSystem>();
            events.Add<StandaloneInputModule>();
            // The inspector's first selected object.
            system.SetSelectedGameObject(first);
        }

        static RandomDialogueLines Lines(string tokenBase, int count)
        {
            DialogueLine[] lines = new DialogueLine[count];
            for (int i = 0; i < count; i++)
            {
                lines[i] = new DialogueLine("", Emotion.Neutral);
                lines[i].localisedToken = tokenBase + i;
            }
            return Host.Build.Asset<RandomDialogueLines>(tokenBase, "dialogueLines", lines, "tokenBase", tokenBase);
        }

        static GameObject Button(GameObject canvas, string name, string label, UnityAction action)
        {
            GameObject go = Host.Build.Obj(name, canvas.transform, true);
            go.Add<Button>().onClick.AddListener(action);
            Host.Build.Obj("Label", go.transform, true).Add<Text>().text = label;
            return go;
        }
    }
}
