/*
 * Serializable dialogue data: per-language lists of chunks, each chunk a list of text entries.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Solmeren
{
	[System.Serializable]
	public class SolmerenDialogueTextModel
	{
		[TextArea]
		public string text;
	}

	[System.Serializable]
	public class SolmerenDialogueChunkModel
	{
		/// <summary>
		/// Entries "A" and "B" give Text "A\nB", and an empty list gives an empty string.
		/// </summary>
		public List<SolmerenDialogueTextModel> texts;

		/// <summary>
		/// The chunk's texts, one per line.
		/// </summary>
		public string Text => string.Join("\n", texts.ConvertAll(x => x.text));
	}

	[System.Serializable]
	public class SolmerenDialogueModel
	{
		public string langId;
		public List<SolmerenDialogueChunkModel> chunks;
	}
}
