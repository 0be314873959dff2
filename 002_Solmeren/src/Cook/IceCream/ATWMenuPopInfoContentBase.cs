/*
 * Base for the popup's content pages. Init stores the owning ATWMenuPopInfo and the audio
 * controller, and MenuController reaches the menu through that popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Core;
using Evdenex.TwoDee;

namespace Solmeren.Cook.IceCream
{
	public abstract class ATWMenuPopInfoContentBase : MonoBehaviour
	{
        public string id;
        protected ATWMenuPopInfo _controller;
        public ATWMenuController MenuController
        {
            get
            {
                return _controller.MenuController;
            }
        }
        protected ISceneAudioController _sfx;
        protected SolmerenCookNotif _notif;
        protected WParticlePool _fxPool;
        public virtual void Show(bool flag)
        {
            // Before Init, a page ignores Show, so its active state stays as the scene left it.
            if (_controller == null)
            {
                return;
            }
            gameObject.SetActive(flag);
        }
        public virtual void Init(ATWMenuPopInfo controller)
        {
            _controller = controller;
            _sfx = ISceneAudioController.FindAudioController();
        }
        public void PlayTapSfx()
        {
            _sfx.Play("TAP");
        }
    }
}
