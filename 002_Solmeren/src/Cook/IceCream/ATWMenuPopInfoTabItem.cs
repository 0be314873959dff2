/*
 * A tab whose highlight image is fully visible when selected and hidden otherwise. A click is
 * ignored while its pulse plays; otherwise it tells the controller, selects itself and pulses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Evdenex;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoTabItem : MonoBehaviour, IPointerClickHandler
    {
	    public string id;
	    public Image imgSelected;
	    bool _isSelected;
	    public bool IsSelected
	    {
		    get { return _isSelected; }
		    set
		    {
			    _isSelected = value;

			    float o = IsSelected ? 1 : 0f;

			    imgSelected.color = imgSelected.color.SetAlpha(o);

		    }
	    }
	    ATWMenuPopInfo _controller;
	    SolmerenPulser _pulser;

	    public void OnPointerClick(PointerEventData ed)
	    {
		    if (_pulser.IsPlaying) return;

		    _controller.OnTapTabItem(this);

		    IsSelected = true;
		    _pulser.Pulse();
	    }

	    public void Init(ATWMenuPopInfo controller)
	    {
		    _controller = controller;
		    IsSelected = false;
		   _pulser = new SolmerenPulser(transform);
	    }

	    void Update()
	    {
		    // Update can run before Init, so the pulser may still be null.
		    _pulser?.Update(Time.deltaTime);
		    if (_controller != null)
		    {
			    // Selection is rebuilt every frame from the controller's current tab, which
			    // overrides what a click set.
			    if (_controller.tab != this)
				    IsSelected = false;
			    else
				    IsSelected = true;
		    }
		    else
		    {
			    imgSelected.color = imgSelected.color.SetAlpha(0);
		    }
	    }
    }
}
