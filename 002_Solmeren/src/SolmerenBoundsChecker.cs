/*
 * Tests whether world-space bounds stick out of a camera's viewport, padded by an offset, and
 * reports each axis as a signed flag. The minimum corner is checked against the low edges and the
 * maximum corner against the high edges.
 */
using UnityEngine;

namespace Solmeren {
    public class SolmerenBoundsChecker {
        /// <summary>
        /// Each axis holds -1, 0 or 1, and its IsOutOfScreen flag is true for any nonzero value.
        /// </summary>
        public class Status {
            private int _outOfScreenX;
            private int _outOfScreenY;

            public bool IsOutOfScreenX { get {
                return _outOfScreenX != 0;
            } }

            public bool IsOutOfScreenY { get {
                return _outOfScreenY != 0;
            } }

            public int OutOfScreenX { get {
                    return _outOfScreenX;
                }

                set {
                    _outOfScreenX = value;
                }
            }

            public int OutOfScreenY { get {
                    return _outOfScreenY;
                }

                set {
                    _outOfScreenY = value;
                }
            }

        }


        /// <summary>
        /// Each axis reports -1 (past the left or bottom edge), 0 or 1 (past the right or top edge);
        /// offset widens the screen by that much of the viewport on each side.
        /// </summary>
        public static Status CheckBounds(Bounds bounds, Vector2 offset, Camera c) {
            var status = new Status();

            // Viewport coordinates run from 0 to 1, so the low threshold is minus the offset. An
            // offset of 0.1 only flags a minimum corner below -0.1.
            var v = -offset;
            var p = c.WorldToViewportPoint((bounds.min));

            if (p.x < v.x) {
                status.OutOfScreenX = -1;
            }

            if (p.y < v.y) {
                status.OutOfScreenY = -1;
            }

            // The high threshold is 1 plus the offset, for example 1.1 for an offset of 0.1.
            v = Vector2.one + offset;
            p = c.WorldToViewportPoint((bounds.max));

            // These checks run after the low-edge ones. If bounds stick out on both sides of an
            // axis, the result is 1.
            if (p.x > v.x) {
                status.OutOfScreenX = 1;
            }

            p = c.WorldToViewportPoint((bounds.max));

            if (p.y > v.y) {
                status.OutOfScreenY = 1;
            }

            return status;
        }
    }
}
