/*
 * Debug overlay that, when enabled, collects the latest log messages. Each frame it rewrites one
 * text with the frame count, elapsed time, language, used system memory and the logs. InitSystem
 * must run before any log arrives, because it creates the list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TMPro;
using Unity.Profiling;
using System;
using Evdenex;
using Evdenex.Core;

namespace Solmeren {
	public class SolmerenLogger : MonoBehaviour, ISystem {
		public TMP_Text prefabTxt;
		public bool isEnabled;

		TMP_Text _txt;
		ProfilerRecorder _systemUsedMemoryRec;

		List<string> _logs;
		/// <summary>
		/// Keeps at most 40 entries; the oldest is dropped before a new one is added.
		/// </summary>
		public void AddLog(string txt) {
			if (_logs.Count >= 40)
				_logs.RemoveAt(0);
			_logs.Add(txt);
		}

		public void InitSystem() {
			gameObject.SetActive(isEnabled);
			_logs = new List<string>();
		}

		public void StartSystem(WEngine gameEngine) {
			if (!isEnabled)
				return;
			prefabTxt?.gameObject.Show();
			_txt = prefabTxt;
			_systemUsedMemoryRec = ProfilerRecorder.StartNew(ProfilerCategory.Memory, "System Used Memory");
			Application.logMessageReceived += (msg, stack, type) => AddLog(msg);
		}

		public void UpdateSystem(float dt) {
		}

		void OnDestroy() {
			_systemUsedMemoryRec.Dispose();
		}

		void LateUpdate() {
			if (!isEnabled)
				return;
			var sb = new StringBuilder();
			sb.AppendLine("DEBUGGER");
			sb.AppendLine($"Frame count = {Time.frameCount.ToString()}" );
			// Seconds since start times 1000, so 2.5 s reads as 2500.000 ms.
			var cpuTime = $"{(Time.timeAsDouble * 1000).ToString("F3")} ms"; // ms
			sb.AppendLine($"CPU = {cpuTime.ToString()}" );
			sb.AppendLine($"Language = {WServices.Get<WLocaleSystem>()?.Lang}" );
			var systemMemory = ToMB(_systemUsedMemoryRec.LastValue);
			sb.AppendLine($"Mem = {systemMemory}" );
			sb.AppendLine(" ");
			sb.AppendLine(GetLogs());
			_txt.text = sb.ToString();
		}
		string ToMB(long v) {
			// 52428800 bytes gives 50.0 MB.
			return $"{(v / (1024f * 1024f)).ToString("F1")} MB";
		}

		/// <summary>
		/// Joins the entries with newlines and strips the final one; no entries yield an empty
		/// string.
		/// </summary>
		string GetLogs() {
			var logs = "";
			_logs.ForEach(l => {
				logs = $"{logs}{l.ToString()}\n";
			});
			if (logs.Length == 0)
				return logs;
			return logs.Substring(0, logs.Length - 1);
		}
	}
}
