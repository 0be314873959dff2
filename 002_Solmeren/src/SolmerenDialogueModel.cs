using System.Collections.Generic;

using UnityEngine;

namespace Solmeren
{
	/// <summary>
	/// Dialogue data is grouped as a language, then chunks, then text entries.
	/// </summary>
	[System.Serializable]
	public class SolmerenDialogueTextModel
	{
		[TextArea]
		public string text;
	}

	[System.Serializable]
	public class SolmerenDialogueChunkModel
	{
		public List<SolmerenDialogueTextModel> texts;
	}

	[System.Serializable]
	public class SolmerenDialogueModel
	{
		public string langId;
		public List<SolmerenDialogueChunkModel> chunks;
	}
}
