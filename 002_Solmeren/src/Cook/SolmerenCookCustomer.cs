/*
 * Drives one customer in the cook game. It slides the character sideways between the edges of the
 * render camera's rect with LeanTween and shows moods through the eyes and mouth parts. It also
 * keeps a patience timer that Update pauses whenever the customer is not being served. Init must
 * run first, because it sets the controller, camera and timer that the other methods read. Update
 * reads _isMoving, which Move sets, to clamp the idle character inside the camera edges or to
 * record its signed offset from SpawnPos while walking. Transverse and MoveOutContinue then use
 * that offset to pick a direction.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Solmeren.CharacterBuilding;
using UnityEngine;
using UnityEngine.Rendering;
using Evdenex;
using Evdenex.Chrono;

namespace Solmeren.Cook
{
	public abstract class SolmerenCookCustomer : MonoBehaviour
	{
		/// <summary>
		/// The onDone callback runs as soon as SetGrateful has started the walk to the nearer edge,
		/// not when that walk ends.
		/// </summary>
		public virtual void OnServed([Optional] Action onDone)
		{
			this.TalkByTag("Satisfied");
			this.SetGrateful();
			onDone?.Invoke();
		}

		public abstract bool IsOrdering { get; }

		public abstract bool IsAllOrdersServed();

		public Action OnAngry { get; set; }

		public Action OnIgnored { get; set; }

		/// <summary>
		/// Called when the customer leaves the queue; the flag tells whether it was served.
		/// </summary>
		public Action<SolmerenCookCustomer, bool> OnWait { get; set; }

		public SpotCategory SpotCategory { get; set; }

		public int OccupiedSpotIndex { get; set; }

		public int Rank { get; set; }

		public int SortingOrder
		{
			get { return this.sortingGroup.sortingOrder; }
			set { this.sortingGroup.sortingOrder = value; }
		}

		public Bounds MaxBounds
		{
			get
			{
				float? x = null;
				float? y = null;
				float? z = null;
				float minX = float.MaxValue;
				float maxX = float.MinValue;
				float minY = float.MaxValue;
				float maxY = float.MinValue;
				foreach (SpriteRenderer spriteRenderer in this.srBounds)
				{
					if (spriteRenderer != null)
					{
						Vector3 center = spriteRenderer.bounds.center;
						Vector3 min = spriteRenderer.bounds.min;
						Vector3 max = spriteRenderer.bounds.max;
						if (min.x < minX)
						{
							x = center.x;
							minX = min.x;
						}
						if (min.y < minY)
						{
							y = center.y;
							minY = min.y;
						}
						if (max.y > maxY)
						{
							z = center.z;
							maxY = max.y;
						}
						if (max.x > maxX)
						{
							maxX = max.x;
						}
					}
				}
				return default(Bounds);
			}
		}

		public bool IsMoving
		{
			get
			{
				return this._isMoving;
			}
		}

		public bool IsMovingOut { get; private set; }

		public bool IsBeingServed { get; set; }

		public float SpawnPos { get; set; }

		public void TalkByTag(string tag)
		{
			this.eyes.TalkByTag(tag, -1f);
			this.mouth.TalkByTag(tag, -1f);
		}

		/// <summary>
		/// The customer is at the counter: its order is being served and its patience runs.
		/// </summary>
		public void Foreground()
		{
			this.IsBeingServed = true;
		}

		/// <summary>
		/// A walk to x: OnDone sets what runs on arrival, Invoke starts it with an expression.
		/// </summary>
		public SolmerenCookCustomerMove GoTo(float x)
		{
			return new SolmerenCookCustomerMove(this, x);
		}

		public void Happy()
		{
			this.TalkByTag("Happy");
		}

		public void Sad()
		{
			this.TalkByTag("Sad");
		}

		/// <summary>
		/// Turns the character to face the way it last walked.
		/// </summary>
		public void Transverse()
		{
			Vector3 scale = this.character.transform.localScale;
			// Keeps the scale's size and sets only its sign. A negative _lastDeltaMoveX (left of
			// SpawnPos while walking) gives -|x|; anything else, including 0 when idle, gives
			// +|x|.
			scale.x = Mathf.Abs(scale.x) * ((this._lastDeltaMoveX < 0f) ? -1f : 1f);
			this.character.transform.localScale = scale;
		}

		public void ResetToInit()
		{
			// Needs Init to have run, because SetPosHideRandom reads _cam and the sorting order
			// reads _gc. The character itself is not moved here.
			this.OnAngry = null;
			this.OnIgnored = null;
			this.SetPosHideRandom();
			if (this._timer != null)
			{
				this._timer.Pause();
			}
			// Places the customer one step below the controller's sorting order.
			this.sortingGroup.sortingOrder = this._gc.SortingOrder - 1;
		}

		public void SetWorry()
		{
			Vector3 min = this._cam.rect.min;
			Vector3 max = this._cam.rect.max;
			Vector3 position = this.character.transform.position;
			// Heads to the nearer camera edge, and a tie goes to max. With min 0, max 10 and x 3,
			// |3-0|=3 is less than |3-10|=7, so it heads to 0.
			float x = (Mathf.Abs(position.x - min.x) >= Mathf.Abs(position.x - max.x)) ? max.x : min.x;
			// The walk time is random within durationServed, which Init sets to 5..6.
			this.Move(x, UnityEngine.Random.Range(this.durationServed.min, this.durationServed.max), null);
			this.eyes.SetWorry();
			this.mouth.SetWorry();
		}

		public void SetAngry()
		{
			Vector3 min = this._cam.rect.min;
			Vector3 max = this._cam.rect.max;
			Vector3 position = this.character.transform.position;
			// Same nearer-edge choice and walk time as SetWorry.
			float x = (Mathf.Abs(position.x - min.x) >= Mathf.Abs(position.x - max.x)) ? max.x : min.x;
			this.Move(x, UnityEngine.Random.Range(this.durationServed.min, this.durationServed.max), null);
			this.eyes.SetAngry();
			this.mouth.SetAngry();
		}

		public void SetGrateful()
		{
			Vector3 min = this._cam.rect.min;
			Vector3 max = this._cam.rect.max;
			Vector3 position = this.character.transform.position;
			// Same nearer-edge choice and walk time as SetWorry.
			float x = (Mathf.Abs(position.x - min.x) >= Mathf.Abs(position.x - max.x)) ? max.x : min.x;
			this.Move(x, UnityEngine.Random.Range(this.durationServed.min, this.durationServed.max), null);
			this.eyes.SetGrateful();
			this.mouth.SetGrateful();
		}

		public virtual void ClearOrder()
		{
		}

		public void SetPosHideRandom()
		{
			// Random.value lies in [0,1], so either edge comes up about half the time. Only
			// SpawnPos changes; the character stays where it is.
			this.SpawnPos = ((UnityEngine.Random.value <= 0.5f) ? this._cam.rect.min.x : this._cam.rect.max.x);
			this.IsMovingOut = false;
			this.IsBeingServed = false;
		}

		/// <summary>
		/// Tweens only x, from its value at call time to toX over duration seconds, and keeps y and
		/// z. IsMoving stays true until the tween completes, then onDone runs.
		/// </summary>
		public void Move(float toX, float duration, [Optional] Action onDone)
		{
			this._isMoving = true;
			float fromX = this.character.transform.position.x;
			LeanTween.value(this.character.gameObject, delegate(float t)
			{
				Vector3 position = this.character.transform.position;
				position.x = fromX + (toX - fromX) * t;
				this.character.transform.position = position;
			}, 0f, 1f, duration).setOnComplete(delegate()
			{
				this._isMoving = false;
				if (onDone != null)
				{
					onDone();
				}
			});
		}

		public void MoveOutToLeft(float duration, [Optional] Action onDone)
		{
			this.MoveOut(this._cam.rect.min.x, duration, onDone);
		}

		public void MoveOutToRight(float duration, [Optional] Action onDone)
		{
			this.MoveOut(this._cam.rect.max.x, duration, onDone);
		}

		public void MoveOutRandom(float duration, [Optional] Action onDone)
		{
			float toX;
			// Leaves by the side away from SpawnPos. With edges -5 and 5 the midpoint is 0, so a
			// spawn at -5 exits at 5. A spawn exactly on the midpoint also exits at max.
			if (this.SpawnPos <= (this._cam.rect.min.x + this._cam.rect.max.x) * 0.5f)
			{
				toX = this._cam.rect.max.x;
			}
			else
			{
				toX = this._cam.rect.min.x;
			}
			this.MoveOut(toX, duration, onDone);
		}

		public void MoveOutContinue(float duration, [Optional] Action onDone)
		{
			float toX;
			// Keeps the current heading. Mid-walk with SpawnPos -5 and x at -2, the offset is 3,
			// so it exits at max. When idle the offset is 0 and it returns to SpawnPos.
			if (this._lastDeltaMoveX < 0f)
			{
				toX = this._cam.rect.min.x;
			}
			else if (this._lastDeltaMoveX > 0f)
			{
				toX = this._cam.rect.max.x;
			}
			else
			{
				toX = this.SpawnPos;
			}
			this.MoveOut(toX, duration, onDone);
		}

		public virtual void Init(ISolmerenCookGameController gc, AChBuilderConfig chConfig, CharacterModel chModel, RangeData patienceSpeed)
		{
			// Overwrites any value durationServed had before Init.
			this.durationServed = new RangeData(5f, 6f);
			this.character.InitCharacter(gc.SceneStarter, chConfig, chModel);
			// The timer gets a random value from the patienceSpeed range, drawn once per Init.
			this._timer = new ObservableTimer(EChronoType.Scaled, UnityEngine.Random.Range(patienceSpeed.min, patienceSpeed.max));
			this._gc = gc;
			this._cam = this._gc.RenderCamera;
			// _cam has to be set before this zero-length move-out, because MoveOut reads the
			// camera rect.
			this.MoveOutToLeft(0f, null);
		}

		protected virtual void Update()
		{
			// Pauses patience on any frame where the customer is not flagged as being served.
			if (!this.IsBeingServed && this._timer != null && !this._timer.IsPaused)
			{
				this._timer.Pause();
			}
			if (!this.IsMoving)
			{
				// While idle, the offset resets to 0 and x is clamped between the camera rect's
				// min and max x, so a character left beyond an edge snaps back onto it.
				this._lastDeltaMoveX = 0f;
				Vector2 vector = new Vector2(this._cam.rect.min.x, this._cam.rect.max.x);
				Vector3 position = this.character.transform.position;
				if (position.x < vector.x)
				{
					position.x = vector.x;
					this.character.transform.position = position;
				}
				else if (position.x > vector.y)
				{
					position.x = vector.y;
					this.character.transform.position = position;
				}
			}
			else
			{
				// The offset is measured from SpawnPos, not from where the walk began.
				this._lastDeltaMoveX = this.character.transform.position.x - this.SpawnPos;
			}
		}

		private void MoveOut(float toX, float duration, [Optional] Action onDone)
		{
			// Clears _isMoving, so Update clamps x to the camera edges during the move-out.
			// Clearing IsBeingServed lets the next Update pause the timer.
			this._isMoving = false;
			this.IsMovingOut = true;
			float fromX = this.character.transform.position.x;
			this.IsBeingServed = false;
			LeanTween.value(this.character.gameObject, delegate(float t)
			{
				Vector3 position = this.character.transform.position;
				position.x = fromX + (toX - fromX) * t;
				this.character.transform.position = position;
			}, 0f, 1f, duration).setOnComplete(delegate()
			{
				this.IsMovingOut = false;
				if (onDone != null)
				{
					onDone();
				}
			});
		}

		public const float impatientRate = 0.3f;

		public SortingGroup sortingGroup;

		public AChCharacter character;

		public Animator animator;

		public SolmerenCookCustomerEyes eyes;

		public SolmerenCookCustomerMouth mouth;

		public List<SpriteRenderer> srBounds;

		public RangeData durationServed;

		private ISolmerenCookGameController _gc;

		private bool _isMoving;

		private Camera _cam;

		private ObservableTimer _timer;

		private float _lastDeltaMoveX;
	}

	/// <summary>
	/// A customer's walk to a spot, started by Invoke.
	/// </summary>
	public class SolmerenCookCustomerMove
	{
		private readonly SolmerenCookCustomer _customer;
		private readonly float _toX;
		/// <summary>
		/// Stays null unless OnDone is called; Move accepts a null callback.
		/// </summary>
		private Action _onDone;

		public SolmerenCookCustomerMove(SolmerenCookCustomer customer, float toX)
		{
			this._customer = customer;
			this._toX = toX;
		}

		public SolmerenCookCustomerMove OnDone(Action onDone)
		{
			// A second call replaces the earlier callback. Returning this lets
			// GoTo(x).OnDone(a).Invoke(e) chain.
			this._onDone = onDone;
			return this;
		}

		/// <summary>
		/// Shows the expression and walks there in a second.
		/// </summary>
		public void Invoke(Action expression)
		{
			// The expression runs synchronously before the move is started.
			expression?.Invoke();
			this._customer.Move(this._toX, 1f, this._onDone);
		}
	}
}
