/*
 * The host's `screen` command: what a player would see and hear, as text. The game time and scene,
 * the main camera, the selected UI object, every active Text and every playing AudioSource.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class ScreenText
    {
        public static string Describe()
        {
            StringBuilder b = new StringBuilder();
            b.Append("== screen t=").Append(Time.time.ToString("0.00", CultureInfo.InvariantCulture))
                .Append(" scene=").Append(Engine.ActiveScene).AppendLine();
            Camera camera = Camera.main;
            if (camera != null)
            {
                b.Append("camera: background ").Append(camera.backgroundColor).Append(", rotation z ")
                    .Append(camera.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture)).Append(", size ")
                    .Append(camera.orthographicSize.ToString(CultureInfo.InvariantCulture)).AppendLine();
            }
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            {
                b.Append("selected: ").Append(Path(EventSystem.current.currentSelectedGameObject.transform)).AppendLine();
            }
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    b.Append("text ").Append(Path(text.transform)).Append(": \"").Append(text.text.Replace("\n", "\\n")).Append("\"").AppendLine();
                }
            }
            foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            {
                if (source.isPlaying)
                {
                    b.Append("audio ").Append(Path(source.transform)).Append(": ").Append(source.clip != null ? source.clip.name : "(no clip)")
                        .Append(" volume ").Append(source.volume.ToString("0.00", CultureInfo.InvariantCulture)).AppendLine();
                }
            }
            return b.ToString();
        }

        public static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
