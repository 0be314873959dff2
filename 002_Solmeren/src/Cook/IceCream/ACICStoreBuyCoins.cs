/*
 * Price label and buy button for one store product; Init must supply the store before Tap forwards
 * prodId to PurchaseCoins.
 */
using TMPro;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
	public class ACICStoreBuyCoins : MonoBehaviour
	{
		public string prodId;
		public TMP_Text txtPrice;

		public void SetPrice(string price) =>
			txtPrice.SetText(price);

		public void Tap() => _store.PurchaseCoins(prodId);
		public void Init(ACICStore sm) => _store = sm;

		private ACICStore _store;
	}
}
