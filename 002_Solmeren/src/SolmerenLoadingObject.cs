/*
 * Loads the PNG frames found under resourcePath as sprites and shows the first one. On its first
 * Update it builds a looping animation that swaps the image to each frame index in turn. Update
 * relies on Init having filled _sprites, so resourcePath must be set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Evdenex.Generic;
using Evdenex.Utilities;

namespace Solmeren {
	public class SolmerenLoadingObject : MonoBehaviour {
		public Image imgActor;
		public TMP_Text txtLoading;
		public float duration;
		public string resourcePath;
		public int maxFrame;
		public string animId;

		CAnimations _animController;
		List<Sprite> _sprites;
		public void Init() {
			var spr = null as Sprite;
			if (!string.IsNullOrEmpty(resourcePath)) {
				var subFiles = new List<Texture2D>();
				var path = resourcePath;
				var fileType = ".png";
				ResourceExtension.FindFiles(path, ref subFiles, "/", fileType);
				var frames = new List<Sprite>();
				if (maxFrame <= 0)
					maxFrame = subFiles.Count;
				// Frames are taken from the end of the file list backward: with 10 files and
				// maxFrame 3 they are files 9, 8 and 7. A maxFrame above the file count throws.
				for (var i = 0; i < maxFrame; i++)
					frames.Add(subFiles[subFiles.Count - 1 - i].ToSprite());
				_sprites = frames;
				spr = _sprites[0];
			}
			imgActor.sprite = spr;
		}

		void Update() {
			if (_animController == null) {
				_animController = new CAnimations(transform, duration);
				_animController.AddAnimation(animId, 0, _sprites.Count - 1);
				_animController.GetData().callbackStepUpdate = SetFrame;
				_animController.DoAnimation(animId, DefaultData.loopAni, PlayMode.StopSameLayer);
			}
			_animController.Update();
		}

		void SetFrame(int i) {
			var spr = _sprites[i];
			SetSprite(spr);
		}

		void SetSprite(Sprite spr) {
			imgActor.sprite = spr;
		}
	}
}
