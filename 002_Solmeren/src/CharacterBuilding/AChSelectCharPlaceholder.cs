/*
 * Shows the fee with a leading plus, so 50 reads "+50", and exposes srBtnAdd as Renderer, which
 * the item uses for hit tests and placement.
 */
using UnityEngine;
using TMPro;

namespace Solmeren.CharacterBuilding
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class AChSelectCharPlaceholder : MonoBehaviour
	{
	#region Public Properties
		public SpriteRenderer Renderer { get; private set; }
	#endregion

	#region Public Variables
		public TMP_Text txtFee;
		public SpriteRenderer srBtnAdd;
	#endregion

		public void Init(AChSelectCharItem character, int fee)
		{
			txtFee.text = "+"+fee;
			Renderer = srBtnAdd;
		}
	}
}
