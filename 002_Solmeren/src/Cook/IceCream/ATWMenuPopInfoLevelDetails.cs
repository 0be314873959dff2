/*
 * Fills the details panel for one level bundle with the level number, objective title, a wrapped
 * subtitle, rule icons, the serve-type icon, and a row of icons for the level's items. Init stores
 * the levels controller that Play reads the selected level from, then starts a one-second grow
 * animation on the play button. Set can be called repeatedly: it clears the icon row, refills it
 * and puts the play button back to scale 1.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoLevelDetails : MonoBehaviour
    {
        public TMP_Text txtLevel;
        public TMP_Text txtObjTitle;
        public TMP_Text txtObjSubTitle;
        public Image imgTrashOn;
        public Image imgAngryOn;
        public Image imgIcServe;
        public List<ServeIcon> serveIcons;
        public RectTransform btnPlay;
        private ATWMenuPopInfoLevels _controller;

        #region METHODS

        public void Play()
        {
            // Needs Init first; it starts whichever level the controller holds as selected, which
            // is not necessarily the model last passed to Set.
            _controller.MenuController.SelectLevel(_controller.SelectedItem);
        }
        
        public void Clear()
        {
            for (var i = serveIcons.Count - 1; i >= 0; i--)
                serveIcons[i].Clear();
        }

        public void Set(ACIceCreamLevelBundleModel model)
        {
            var levelModel = model.Origin;
            txtLevel.text = (model.Idx+1).ToString(); //base 0 
            txtObjTitle.text = levelModel.ObjectiveTitle;
            var objSubTitle = levelModel.ObjectiveSubTitle;
            // Subtitles longer than 15 characters get one line break at the first space from index
            // 15 on. Example: "Serve ten customers quickly" has that space at 19 and becomes
            // "Serve ten customers\n quickly", so the space starts the second line. With no such
            // space the break is appended at the end.
            if (objSubTitle.Length > 15)
            {
                var isFoundSpace = false;
                var spaceIndex = 0;
                var loopUntil = 15;
                while (isFoundSpace == false)
                {
                    if (objSubTitle[loopUntil] == ' ')
                    {
                        isFoundSpace = true;
                        spaceIndex = loopUntil;
                    }

                    loopUntil++;
                    
                    if (loopUntil >= objSubTitle.Length)
                    {
                        isFoundSpace = true;
                        spaceIndex = loopUntil;
                    }
                }

                objSubTitle = objSubTitle.Insert(spaceIndex, "\n");
            }

            txtObjSubTitle.text = objSubTitle;
            imgTrashOn.gameObject.SetActive(levelModel.cantTrash);
            imgAngryOn.gameObject.SetActive(levelModel.cantAngry);
            imgIcServe.sprite = ACICConstants.ItemSprite(levelModel.serveType.ToString());
            imgIcServe.SetNativeSize();
            var imgIcServeTransform = imgIcServe.transform;
            var serveIconSize = imgIcServe.sprite.bounds.size * 100;
            // Same fit rule as the list icons but capped at 70: a largest side of 140 gives scale
            // 0.5, sizes of 7000 or more are first divided by 100, and under 70 the scale is left
            // untouched.
            var iconSize = (serveIconSize.x > serveIconSize.y) ? serveIconSize.x : serveIconSize.y;
            if (iconSize >= 7000f)
            {
                iconSize /= 100f;
            }
            if (iconSize >= 70f)
            {
                imgIcServeTransform.localScale = new Vector3(70f / iconSize, 70f / iconSize, 70f / iconSize);
            }

            var ingredIds = new List<string>();

            foreach (var t in levelModel.itemLevels)
            {
                // Null entries are skipped so they take no slot.
                if (t == null) continue;
                ingredIds.Add(t.id);
            }

            Clear();

            // Slots are filled in order with item icons. Once the ids run out, the last set slot
            // is overwritten with the serve-type icon and filling stops. Example: three slots and
            // two items give item A, then the serve icon in place of item B, with slot three
            // empty. If every slot gets an item, no serve icon appears in the row.
            for (var i = 0; i < serveIcons.Count; i++)
            {
                if (ingredIds.Count != 0)
                {
                    var id = ingredIds[0];
                    serveIcons[i].Set(ACICConstants.ItemSprite(id));
                    ingredIds.RemoveAt(0);
                }
                else
                {
                    // If no slot was filled, FindLastIndex returns -1 and the indexer throws, so
                    // at least one unlocked ingredient is expected.
                    serveIcons[serveIcons.FindLastIndex(serveIcons.Count - 1, x => x.IsSet)].Set(ACICConstants
                        .ItemSprite(levelModel.serveType.ToString()));
                    break;
                }
            }

            // Returns the play button to scale 1; a tween still running from AnimateShow keeps
            // writing its own values until it ends.
            btnPlay.localScale = new Vector3(1f, 1f, 1f);
        }

        public void Init(ATWMenuPopInfoLevels controller)
        {
            _controller = controller;
            AnimateShow();
        }

        #endregion

        #region PRIVATE_METHODS

        private void AnimateShow()
        {
            var btnPlayTransform = btnPlay.transform;
            // The start scale is captured when the tween is created, so the grow runs from
            // whatever scale the button had then up to 1.2.
            var startScale = btnPlayTransform.localScale;
            var targetScale = new Vector3(1.2f, 1.2f, 1.2f);

            void LerpCB(float t)
            {
                btnPlayTransform.localScale = Vector3.Lerp(startScale, targetScale, t);
            }

            void EndLerpCb()
            {
                startScale = btnPlayTransform.localScale;
                targetScale = new Vector3(1f, 1f, 1f);
            }

            // Runs over one second with easing; SetPosOnLerp is the per-step callback.
            LeanTween.value(gameObject, t => { LerpCB(t); SetPosOnLerp(t); }, 0f, 1f, 1f)
                .setEase(LeanTweenType.easeOutCubic).setOnComplete(EndLerpCb);
        }

        #endregion

        #region MONOBEHAVIOR

        private void Update()
        {
        }

        #endregion

        #region CALLBACKS

        private void SetPosOnLerp(float t)
        {
            // Scales the button's last child to twice the button's width over 200, so a button 150
            // wide gives 0.75 × 2 = 1.5. The value depends only on the rect width, which
            // localScale does not change. The button must have at least one child.
            var childCount = btnPlay.childCount;
            var gameObject = btnPlay.transform.GetChild(childCount - 1).gameObject;
            var delta = btnPlay.transform as RectTransform;
            const float maxSize = 200f;
            var effectStrength = delta!.rect.size.x / maxSize;
            var customEffect = effectStrength * 2f;
            gameObject.transform.localScale = new Vector3(customEffect, customEffect, customEffect);
        }

        #endregion
    }
}
