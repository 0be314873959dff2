// The start's commands: tap, drag, wait, show, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static class Commands
    {
        /// Runs one command line; false on quit.
        public static bool Run(string line, TextWriter output)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Host.Run(Number(words, 1, 1f));
                    break;
                case "tap":
                case "drag":
                    var go = Find(words.Length > 1 ? words[1] : "");
                    if (go == null) output.WriteLine($"no active object '{(words.Length > 1 ? words[1] : "")}'");
                    else if (words[0] == "tap") Host.Tap(go);
                    else Host.Drag(go, Number(words, 2, 0f), Number(words, 3, 0f));
                    Host.Step(Host.FrameStep);
                    break;
                case "show":
                    Show(output);
                    break;
                default:
                    output.WriteLine($"unknown command '{words[0]}': tap <object>, drag <object> <dx> <dy>, wait <seconds>, show, quit");
                    break;
            }
            return true;
        }

        static float Number(string[] words, int i, float otherwise) =>
            words.Length > i && float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : otherwise;

        /// The active object of that name, or of that path ("Parent/Child").
        public static GameObject Find(string name) =>
            Host.Objects.LastOrDefault(g => g.activeInHierarchy && (Name(g) == name || Path(g).EndsWith("/" + name) || Path(g) == name));

        static string Path(GameObject go) => go.transform.parent == null ? Name(go) : Path(go.transform.parent.gameObject) + "/" + Name(go);

        /// A copy made by Instantiate goes by its prefab's name and its number among its like siblings ("Level(Clone)" -> Level1, Level2 ...).
        static string Name(GameObject go)
        {
            if (!go.name.EndsWith("(Clone)")) return go.name;
            var parent = go.transform.parent;
            var siblings = parent == null ? Host.Objects.Where(g => g.transform.parent == null)
                : Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject);
            return go.name.Substring(0, go.name.Length - "(Clone)".Length) + (siblings.Where(g => g.name == go.name).OrderBy(DrawOrder).ToList().IndexOf(go) + 1);
        }

        /// Sprites are drawn by sorting order, then from the bottom up (a stack's lowest first); one with nothing to draw comes after them. Other objects keep their sibling order.
        static (bool, int, float) DrawOrder(GameObject go) =>
            go.GetComponent<SpriteRenderer>() is SpriteRenderer r ? (r.sprite == null || !r.enabled, r.sortingOrder, go.transform.position.y) : (false, 0, 0f);

        /// Prints the active objects with what they show.
        public static void Show(TextWriter output)
        {
            var shown = Host.Objects.Where(g => g.activeInHierarchy && Drawn(g.transform)).ToList();
            // Copies of one prefab under one parent are listed in the order they are drawn, in the places they hold.
            foreach (var copies in shown.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => (g.transform.parent, g.name)).ToList())
                foreach (var (go, i) in copies.OrderBy(DrawOrder).Zip(copies.Select(g => shown.IndexOf(g)).ToList())) shown[i] = go;
            foreach (var go in shown)
            {
                var parts = new System.Collections.Generic.List<string>();
                foreach (var t in go.GetComponents<TMP_Text>()) parts.Add($"text \"{t.text?.Replace("\n", "\\n")}\"");
                foreach (var t in go.GetComponents<Text>()) parts.Add($"text \"{t.text?.Replace("\n", "\\n")}\"");
                foreach (var r in go.GetComponents<SpriteRenderer>()) if (r.sprite != null && r.enabled) parts.Add($"sprite {r.sprite.name}" + Tint(r.color));
                foreach (var i in go.GetComponents<Image>())
                {
                    if (i.sprite != null) parts.Add($"sprite {i.sprite.name}" + Tint(i.color));
                    if (i.fillAmount < 1f) parts.Add($"fill {i.fillAmount:0.##}");
                }
                foreach (var g in go.GetComponents<CanvasGroup>()) if (g.alpha < 1f) parts.Add($"alpha {g.alpha:0.##}");
                foreach (var a in go.GetComponents<AudioSource>())
                    if (a.isPlaying || a.volume < 1f) parts.Add((a.isPlaying ? $"plays {a.clip.name} " : "") + $"volume {a.volume:0.##}");
                output.WriteLine(Path(go) + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
            }
        }

        /// A disabled Canvas draws nothing under it.
        static bool Drawn(Transform t) => t == null || t.GetComponent<Canvas>()?.enabled != false && Drawn(t.parent);

        /// The colour when it is not plain white, and the alpha when below 1.
        static string Tint(Color c) => (c.r < 1f || c.g < 1f || c.b < 1f ? $" color {c.r:0.##},{c.g:0.##},{c.b:0.##}" : "") + (c.a < 1f ? $" alpha {c.a:0.##}" : "");
    }
}
