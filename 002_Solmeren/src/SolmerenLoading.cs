using UnityEngine;
using Evdenex;
using Evdenex.Chrono;
using Evdenex.Core;

namespace Solmeren {
	public class SolmerenLoading : MonoBehaviour, ISystem {
		bool _isCreated;
		public SolmerenLoadingObject prefabLoadingObj;
		public AudioClip bgm;
		SolmerenLoadingObject _obj;
		ObservableTimer _timer;
		public bool IsShowing { get; private set; }

		/// <summary>
		/// Repeated calls with the current state return early, so a pending timeout is kept. A
		/// positive timeout schedules an automatic hide on every show.
		/// </summary>
		public void Show(bool flag, float timeout = 0f) {
			if (IsShowing == flag)
				return;
			IsShowing = flag;

			StopTimer();
			if (timeout > 0)
				_timer = ObservableTimer.Schedule(timeout, delegate {
					Show(false);
				});
			if (flag) {
				if (_isCreated) {
					_obj.gameObject.SetActive(true);
					return;
				}
				// The overlay object is created once on first show; later shows only reactivate
				// it.
				_isCreated = true;
				_obj = transform.NewGO(prefabLoadingObj);
				_obj.Init();
				_obj.gameObject.SetActive(true);
			}
			else
				_obj.gameObject.SetActive(false);
		}

		public void Show() => Show(true);

		public void Hide() => Show(false);

		public void InitSystem() { }
		public void StartSystem(WEngine gameEngine) {
			prefabLoadingObj.gameObject.Hide();
		}
		public void UpdateSystem(float dt) { }
		void StopTimer() {
			if (_timer == null)
				return;
			_timer.Cancel();
			_timer = null;
		}
	}
}
