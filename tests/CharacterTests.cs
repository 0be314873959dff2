/*
 * Drives the character select and builder scenes by text commands: Open loads a scene, Type runs
 * taps, drags and waits and returns the lines they log, and Shown lists the visible objects by
 * path with their sprite, colour or text. Tests check those lines, the scene changes logged and
 * the saved PlayerPrefs.json.
 */
using System.Linq;
using Solmeren.Cook.IceCream;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CharacterTests : SceneTest
    {
        /// <summary>
        /// World x of the row that the select drag scrolls; Find gives null for a missing name, so
        /// this throws then.
        /// </summary>
        float RowX => Play.Commands.Find("Row").transform.position.x;

        [Fact]
        public void SelectShowsOnePodiumPerCharacterAndTheFeePlaceholderLast()
        {
            Open("select");
            var shown = Shown();
            Assert.Contains("Podium3/Character1/Hair: sprite hair_3", shown);
            Assert.Contains("Podium4/Placeholder1/Fee: text \"+50\"", shown);
            Assert.DoesNotContain("Podium5", shown);
        }

        [Fact]
        public void DraggingScrollsWithMomentumWithinTheLimits()
        {
            Open("select");
            Type("drag Podium1 -3000 0");
            Assert.InRange(RowX, -12f, 0f);
            Type("wait 3");
            // The third argument is decimal places: x must round to 3.0 once the momentum has
            // settled.
            Assert.Equal(3f, RowX, 1);
        }

        [Fact]
        public void TappingACharacterSavesItAndGoesBack()
        {
            Open("select");
            Assert.Contains("[scene] " + ACICConstants.SceneMenu, Type("tap Podium2", "wait 0.1"));
            // Podium2 holds ch2; the choice is read back from the raw JSON file, not through
            // PlayerPrefs.
            Assert.Contains("\"charId\":\"ch2\"", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        }

        [Fact]
        public void TappingThePlaceholderPlaysItsSound()
        {
            Open("select");
            Assert.Contains("[audio] play Game.Tap", Type("tap BtnAdd"));
        }

        [Fact]
        public void BuilderSwapsAndRecoloursPartsAndReappliesThemWhenReopened()
        {
            Open("builder");
            Type("tap hair", "tap Swatch3");
            Assert.Contains("Hair: sprite hair_1_hero_angry_1 color 1,0.5,0.5", Shown());
            Type("tap hair", "tap Tile3");
            Assert.Contains("Hair: sprite hair_3", Shown());
            Type("tap BtnBack", "wait 0.1");
            // Open returns true when the scene loads; reopening must reapply the saved hair_3.
            Assert.True(Play.Scenes.Open("builder"));
            Assert.Contains("Builder/Character/Hair: sprite hair_3", Shown());
        }

        [Fact]
        public void AnotherPartHidesTheLastPartsTiles()
        {
            Open("builder");
            Type("tap hair", "tap hair", "tap body", "tap Tile2");
            // Tile2 lands on Body, so the hair's tiles were replaced by the body's.
            Assert.Contains("Character/Body: sprite body_1_hero_angry_1", Shown());
        }

        [Fact]
        public void TheColourShownIsTheColourThatComesBack()
        {
            Open("builder");
            var shown = CharacterLines(Type("tap hair", "tap Swatch4", "drag Slider 10 0", "show"));
            Type("tap body");
            Open("builder");
            Assert.Equal(shown, CharacterLines(Type("tap body", "show")));
        }

        /// <summary>
        /// Keeps only the lines of the character's parts, so other UI in the dump cannot make the
        /// two captures differ.
        /// </summary>
        static string CharacterLines(string shown) => string.Join("\n", shown.Split('\n').Where(l => l.Contains("/Character/")));

        [Fact]
        public void ALockedSwatchSendsTheChildBack()
        {
            Open("builder");
            // Swatch1 is locked: tapping it leaves for the menu instead of recolouring.
            Assert.Contains("[scene] " + ACICConstants.SceneMenu, Type("tap hair", "tap Swatch1", "wait 0.1"));
        }
    }
}
