/*
 * Opens the intro and reads the captured console: the menu music must start by three seconds, the
 * menu scene must load between three and eight seconds, and no host errors may be raised.
 */
using Solmeren.Cook.IceCream;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class IntroTests : SceneTest
    {
        [Fact]
        public void IntroPlaysTheMusicThenLoadsTheMenu()
        {
            Open("intro");
            Type("wait 3");
            Assert.Contains("[audio] play bgmMenu", Out.ToString());
            Assert.DoesNotContain("[scene] " + ACICConstants.SceneMenu, Out.ToString());
            Type("wait 5");
            Assert.Contains("[scene] " + ACICConstants.SceneMenu, Out.ToString());
            Assert.Empty(Host.Errors);
        }
    }
}
