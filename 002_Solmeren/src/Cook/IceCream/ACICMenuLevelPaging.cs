/*
 * Shows the 0-based page as 1-based over maxPage and only requests changes through OnChangePage.
 * Prev and Next never move _page, so the owner must call Init again to show the new page.
 */
using System;
using TMPro;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Page indicator of the level list, with previous and next buttons.
    /// </summary>
    public class ACICMenuLevelPaging : MonoBehaviour
    {
        public TMP_Text txtPage;
        public GameObject btnPrev;
        public GameObject btnNext;
        public Action<int> OnChangePage { get; set; }
        int _page;
        int _maxPage;

        public void Init(int page, int maxPage)
        {
            _page = page;
            _maxPage = maxPage;
            // For page 2 of 5 the label reads 3/5, and both buttons show.
            txtPage.SetText($"{page + 1}/{maxPage}");
            btnPrev.SetActive(page > 0);
            btnNext.SetActive(page < maxPage - 1);
        }

        public void Prev()
        {
            if (_page > 0) OnChangePage?.Invoke(_page - 1);
        }

        public void Next()
        {
            if (_page < _maxPage - 1) OnChangePage?.Invoke(_page + 1);
        }
    }
}
