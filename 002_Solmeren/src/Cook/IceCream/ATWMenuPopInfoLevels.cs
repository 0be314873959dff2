using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Evdenex.ListExt;
using Evdenex;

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
                float maxPage = _controller.Levels.Count / (float) maxLevelPerPage;

                return Mathf.CeilToInt(maxPage);
            }
        }
        int _curPage;

        /// <summary>
        /// Counts unlocked levels from -1, so it is the index of the last unlocked level when
        /// unlocked levels come first.
        /// </summary>
        public int LastUnlockedLvlIdx => _controller.Levels.Aggregate(-1, (count, level) => level.IsUnlocked ? count + 1 : count);

        /// <summary>
        /// The level the details show, kept when the page changes to one with no unlocked level.
        /// </summary>
        public ATWMenuPopInfoLevelItem SelectedItem { get; private set; }

        public void OnTapItem(ATWMenuPopInfoLevelItem levelItem)
        {
            SelectedItem = levelItem;
            _levelItems.ForEach(x => x.IsSelected = x == levelItem);
            details.Set(levelItem.Model);
        }

        public override void Init(ATWMenuPopInfo controller)
        {
            base.Init(controller);
            details.Init(this);
            paging.OnChangePage = ChangePage;

            // Opens on the page holding that index, e.g. index 12 at 10 per page opens page 1.
            ChangePage(LastUnlockedLvlIdx / maxLevelPerPage);
        }

        void ChangePage(int idx)
        {
            _curPage = idx;

            parentItem.Clear();

            int start = idx * maxLevelPerPage;
            // A page holds exactly maxLevelPerPage levels; the last page may hold fewer.
            _levelItems = _controller.Levels.GetRange(start, Math.Min(maxLevelPerPage, _controller.Levels.Count - start)).Select((level, i) => {
                var item = Instantiate(prefabItem, parentItem);
                item.Init(this);
                item.Set(level);

                return item;
            }).ToList();

            paging.Init(idx, MaxPage);

            var levelEnterBtn = details.btnPlay;
            levelEnterBtn.SetActionClick(() => {
                ChangePageToLatest();
            });
            // The page's last unlocked level is selected, so the details always show a level.
            if (_levelItems.FindLast(x => x.IsUnlocked) is ATWMenuPopInfoLevelItem latest) OnTapItem(latest);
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
