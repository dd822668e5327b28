/*
 * The host's `screen` command: what a player would see and hear, as text. The game time and scene,
 * the main camera, the selected UI object, every shown Text with its colour, every shown Image and
 * SpriteRenderer that has a sprite (with its colour; a sprite also with its world position), every
 * playing AudioSource and each one-shot sound played since the previous `screen`.
 */
using System.Collections.Generic;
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
                    .Append(camera.orthographicSize.ToString(CultureInfo.InvariantCulture)).Append(", position ")
                    .Append(Position(camera.transform)).AppendLine();
            }
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
            {
                b.Append("selected: ").Append(Path(EventSystem.current.currentSelectedGameObject.transform)).AppendLine();
            }
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    b.Append("text ").Append(Path(text.transform)).Append(": \"").Append(text.text.Replace("\n", "\\n")).Append("\" ")
                        .Append(text.color).AppendLine();
                }
            }
            foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
            {
                if (image.enabled && image.sprite != null)
                {
                    b.Append("image ").Append(Path(image.transform)).Append(": ").Append(image.sprite.name).Append(" ").Append(image.color).AppendLine();
                }
            }
            foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            {
                if (sprite.enabled && sprite.sprite != null)
                {
                    b.Append("sprite ").Append(Path(sprite.transform)).Append(" ").Append(Position(sprite.transform)).Append(": ")
                        .Append(sprite.sprite.name).Append(" ").Append(sprite.color).AppendLine();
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
            foreach (KeyValuePair<AudioSource, AudioClip> sound in AudioSource.TakeOneShotsPlayed())
            {
                b.Append("sound ").Append(Path(sound.Key.transform)).Append(": ").Append(sound.Value.name).AppendLine();
            }
            return b.ToString();
        }

        static string Position(Transform t)
        {
            return "(" + t.position.x.ToString("0.00", CultureInfo.InvariantCulture) + ", "
                + t.position.y.ToString("0.00", CultureInfo.InvariantCulture) + ")";
        }

        public static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
