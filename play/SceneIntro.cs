// The intro scene (build index 0): the splash controller with its logo pieces and the menu music.
using Solmeren;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void Intro()
        {
            var root = Go("Intro");
            var music = Add<AudioSource>(Go("Music", root.transform));
            music.clip = Resources.Load<AudioClip>("Audio/bgmMenu");
            music.loop = true;
            Add<SolmerenIntroController>(root,
                ("audioSource", music),
                ("srLogo", Sprite(root, "Logo")),
                ("srSolmeren", Sprite(root, "Solmeren")),
                ("srGames", Sprite(root, "Games")));
        }

        /// A sprite renderer child showing the blank placeholder of that art.
        public static SpriteRenderer Sprite(GameObject parent, string name, string art = null)
        {
            var sr = Add<SpriteRenderer>(Go(name, parent.transform));
            sr.sprite = Resources.Load<UnityEngine.Sprite>(art ?? "Sprites/" + name);
            return sr;
        }
    }
}
