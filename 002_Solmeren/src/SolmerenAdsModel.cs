/*
 * Serializable shapes for a server payload: promo lists grouped by platform, each promo with an
 * icon and a thumbnail image, and ads carrying a priority and a disabled flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren
{
	[Serializable]
	public class SolmerenPromoImageModel
	{
		public string id, url;
	}

	[Serializable]
	public class SolmerenPromoModel
	{
		public string id, title, url;
		public SolmerenPromoImageModel icon, thumb;
	}

	[Serializable]
	public class SolmerenPromoPlatformModel
	{
		public string id;
		public List<SolmerenPromoModel> items;
	}

	[Serializable]
	public class SolmerenServerAdModel
	{
		public string id;
		public int prio;
		public bool isDisabled;
	}

	[Serializable]
	public class SolmerenServerModel
	{
		public List<SolmerenPromoPlatformModel> promos;
		public List<SolmerenServerAdModel> ads;
	}
}
