using System.Collections.Generic;
using UnityEngine;
using Evdenex.ListExt;
using Evdenex.Context;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoLevels : ATWMenuPopInfoContentBase
    {
        public ATWMenuPopInfoLevelItem prefabItem;
        public RectTransform parentItem;
        public ATWMenuPopInfoLevelDetails details;
        public ACICMenuLevelPaging paging;
        public int maxLevelPerPage;

        List<ATWMenuPopInfoLevelItem> _levelItems;
        public int MaxPage
        {
            get
            {
                // Float division so a partial last page still counts, e.g. 25 levels at 10 per
                // page gives 2.5, rounded up to 3 pages.
                float maxPage = LCacheIceCream.Instance.levelManager.Levels.Count / (float) maxLevelPerPage;

                return maxPage.RoundUp();
            }
        }
        int _curPage;

        /// <summary>
        /// Counts levels that have a Progress, so it is the index one past the last unlocked level
        /// when unlocked levels come first.
        /// </summary>
        public int LastUnlockedLvlIdx => LCacheIceCream.Instance.levelManager.Levels.Reduce((p, c) => c.Progress != null ? p + 1 : p, 0);

        public void OnTapItem(ATWMenuPopInfoLevelItem levelItem)
        {
            LCacheIceCream.Instance.gameManager.LoadScene(eAcit4SceneName.Progress, levelItem.Lv.Progress);
        }

        public override void Init(ATWMenuPopInfo controller)
        {
            base.Init(controller);

            // Opens on the page holding that index, e.g. index 12 at 10 per page opens page 1.
            ChangePage(LastUnlockedLvlIdx / maxLevelPerPage);
        }

        void ChangePage(int idx)
        {
            _curPage = idx;

            parentItem.Clear();

            int start = idx * maxLevelPerPage;
            // Range takes an inclusive end index here, so a page holds exactly maxLevelPerPage
            // levels; the last page may hold fewer.
            _levelItems = LCacheIceCream.Instance.levelManager.Levels.Range(start, start + maxLevelPerPage - 1).Select((f, i) => {
                var item = Instantiate(prefabItem, parentItem);
                item.type = ATWMenuPopInfoLevelItem.eType.AC4;
                // Item indices are global across pages, not relative to the current page.
                item.Init(f, _curPage * maxLevelPerPage + i);

                return item;
            });

            paging.Init(idx, MaxPage);

            var levelEnterBtn = details.btnPlay;
            levelEnterBtn.SetActionClick(() => {
                ChangePageToLatest();
            });
        }

        void ChangePageToLatest()
        {
            int newPageIdx = LastUnlockedLvlIdx / maxLevelPerPage;
            // Rebuilds only when the latest page differs; with a single page it always rebuilds so
            // the items reflect new progress.
            if (newPageIdx != _curPage || MaxPage == 1) ChangePage(newPageIdx);

            _controller.tab.IsSelected = true;
        }
    }
}
