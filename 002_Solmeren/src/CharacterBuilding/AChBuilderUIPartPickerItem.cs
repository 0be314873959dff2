/*
 * A tappable tile for a picker grid. A click runs whatever callback is stored in OnTap, SetData
 * fills the content image and sets the selection, and Hide blanks the tile so it can be reused.
 * Selection shows only as the tint of the base image.
 */
namespace Solmeren.CharacterBuilding {

using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AChBuilderUIPartPickerItem: MonoBehaviour, IPointerClickHandler
{
    private Action _onTap;

    public Action OnTap {get => _onTap; set => _onTap = value; }

    public Image imgBase;
    public Image imgContent;

    private bool _isSelected;

    public bool IsSelected {
        get => this._isSelected;
        set
        {
            // The unselected tint is the default, and a true value replaces it before it is
            // applied.
            var color = new Color(0.9607844f, 0.9607844f, 0.9607844f, 1f);
            if(value)
                color = new Color(1f, 0.8392158f, 0f, 1f);
            
            imgBase.color = color;
            this._isSelected = value;
        }        
    }
    
    public void OnPointerClick(PointerEventData ed)
    {
        // The null-conditional call means a tile whose callback was cleared ignores clicks.
        _onTap?.Invoke();
    }

    public AChBuilderUIPartPickerItem SetData(Sprite sprite, Color color, bool isSelected)
    {
        this.imgContent.sprite = sprite;
        this.imgContent.color = color;

        this.IsSelected = isSelected;

        return this;
    }

    public void Hide()
    {
        this.imgBase.color = new Color(0f,0f,0f,0f);
        this.imgContent.sprite = null;
        this.imgContent.color = new Color(0f,0f,0f,0f);

        // With OnTap cleared, a hidden tile does nothing when clicked.
        this.OnTap = null;
        this.IsSelected = false;
    }
}
}
