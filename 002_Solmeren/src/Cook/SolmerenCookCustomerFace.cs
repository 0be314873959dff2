using System;
using System.Collections.Generic;
using UnityEngine;
using Solmeren.Cook.IceCream;

namespace Solmeren.Cook
{
    /// <summary>
    /// A part of a customer's face that swaps its sprite by expression tag.
    /// </summary>
    public class SolmerenCookCustomerFace : MonoBehaviour
    {
        [Serializable]
        public class Expression
        {
            public string tag;
            public Sprite sprite;
        }

        public SpriteRenderer sr;
        public List<Expression> expressions = new List<Expression>();

        public string CurTag { get; private set; }

        /// <summary>
        /// A negative duration keeps the expression until the next one.
        /// </summary>
        public virtual void TalkByTag(string tag, float duration)
        {
            CurTag = tag;
            var e = expressions.Find(x => x.tag == tag);
            if (e != null && sr != null) sr.sprite = e.sprite;
        }

        public void SetWorry() => TalkByTag("Worry", -1f);

        public void SetAngry() => TalkByTag("Angry", -1f);

        public void SetGrateful() => TalkByTag("Grateful", -1f);
    }

    /// <summary>
    /// Eyes blink whatever the expression.
    /// </summary>
    public class SolmerenCookCustomerEyes : SolmerenCookCustomerFace
    {
        public AMPEyeBlinkable blinkable;

        public override void TalkByTag(string tag, float duration)
        {
            base.TalkByTag(tag, duration);
            if (blinkable != null) blinkable.Play();
        }
    }

    /// <summary>
    /// The mouth talks with each new expression.
    /// </summary>
    public class SolmerenCookCustomerMouth : SolmerenCookCustomerFace
    {
        public AMPMouthTalkable talkable;

        public override void TalkByTag(string tag, float duration)
        {
            base.TalkByTag(tag, duration);
            if (talkable != null) talkable.Talk(0.1f);
        }
    }

    /// <summary>
    /// A customer's speech bubble.
    /// </summary>
    public class SolmerenCookCustomerBubble : MonoBehaviour
    {
        protected ISolmerenCookGameController gc;

        public virtual void Init(ISolmerenCookGameController gc)
        {
            this.gc = gc;
        }
    }
}
