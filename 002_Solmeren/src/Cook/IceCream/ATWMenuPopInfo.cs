/*
 * Runs the level popup panel, which holds tab items and content pages matched by string id. Init
 * hands this panel to every tab and page, then on a later frame selects the remembered tab or
 * defaultSelectedTab. Show and Hide slide the panel horizontally. Show first reapplies the
 * remembered tab when a page with that id exists.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Core;
using Evdenex.TwoDee;
using Evdenex.UI;

namespace Solmeren.Cook.IceCream
{
	public class ATWMenuPopInfo : MonoBehaviour
	{
        public ISceneStarter SceneStarter
        {
            get
            {
                return MenuController.SceneStarter;
            }
        }
        public ATWMenuController MenuController
        {
            get;
            private set;
        }
        public List<ACIceCreamLevelBundleModel> Levels
        {
            get;
            private set;
        }
        public List<ATWMenuPopInfoContentBase> contents;
        public List<ATWMenuPopInfoTabItem> tabItems;
        /// <summary>
        /// Null when no tab item carries the selected id.
        /// </summary>
        public ATWMenuPopInfoTabItem tab => tabItems.Find(x => x.id == _selectedTabId);
        public string defaultSelectedTab;
        ISceneAudioController _sfx;
        string _selectedTabId;
        public void Show()
        {
            SolmerenCookAnalytics.Instance.SendPopUp("LevelWin");
            if (!string.IsNullOrEmpty(_selectedTabId) && contents.Find(x => x.id == _selectedTabId) is ATWMenuPopInfoContentBase)
            {
                SelectTabItem(_selectedTabId);
            }
            // Slides in to x 0 over 0.3 s after a 0.1 s delay. Hide slides back to x -1075 with no
            // delay.
            GetComponent<RectTransform>()
               .DOAnchorPosX(0, 0.3f)
               .SetDelay(0.1f)
               .SetEase(Ease.Linear);
        }
        public void Hide()
        {
            GetComponent<RectTransform>()
               .DOAnchorPosX(-1075, 0.3f)
               .SetEase(Ease.Linear);
        }
        public void SelectTabItem(string id)
        {
            // An id with no matching page or tab hides every page and unmarks every tab, and the
            // id is still stored.
            ShowContent(contents.Find(x => x.id == id));
            MarkTabItem(tabItems.Find(ti => ti.id == id));
            _selectedTabId = id;
        }
        public void OnTapTabItem(ATWMenuPopInfoTabItem tabItem)
        {
            string id = tabItem.id;
            SelectTabItem(id);
            _sfx.Play("TAP");
        }
        public void Init(ATWMenuController controller, List<ACIceCreamLevelBundleModel> levels)
        {
            MenuController = controller;
            Levels = levels;
            _sfx = ISceneAudioController.FindAudioController();
            tabItems.ForEach(x => x.Init(this));
            // Ready means the list exists and none of its entries is null; Unity also treats
            // destroyed objects as null here.
            bool contentsReady() => contents != null && contents.FindAll(x => x != null).Count == contents.Count;
            contents.ForEach(x => x.Init(this));
            IEnumerator SelectTabWhenReady()
            {
                yield return null;
                if (contentsReady())
                {
                    SelectTabItem(string.IsNullOrEmpty(_selectedTabId) ? defaultSelectedTab : _selectedTabId);
                }
                else
                {
                    // If not ready, a fresh copy of the coroutine starts and waits another frame.
                    // The check therefore repeats once per frame until it passes.
                    WEngine.Ins.StartCoroutine(SelectTabWhenReady());
                }
            }
            WEngine.Ins.StartCoroutine(SelectTabWhenReady());
        }
        private void Update()
        {

        }
        private void ShowContent(ATWMenuPopInfoContentBase content)
        {
            contents.ForEach(x => x.Show(x == content));
        }
        private void MarkTabItem(ATWMenuPopInfoTabItem ti)
        {
            tabItems.ForEach(x => x.IsSelected = x == ti);
        }
    }
}
