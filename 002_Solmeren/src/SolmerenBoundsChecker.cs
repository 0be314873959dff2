using UnityEngine;

namespace Solmeren {
    public class SolmerenBoundsChecker {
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
        /// Each axis reports -1, 0 or 1; the offset argument is not read.
        /// </summary>
        public static Status CheckBounds(Bounds bounds, Vector2 offset, Camera c) {
            var status = new Status();

            var v = new Vector2(-1f, -1f);
            // The min corner is compared against viewport -1, so x must be more than a full
            // viewport width left before -1 is set.
            var p = c.WorldToViewportPoint((bounds.min));

            if (p.x < v.x) {
                status.OutOfScreenX = -1;
            }

            v = new Vector2(1f, 1f);
            // The max corner overrides an x of -1 with 1 when it also lies past the right edge.
            p = c.WorldToViewportPoint((bounds.max));

            if (p.x > v.x) {
                status.OutOfScreenX = 1;
            }

            v = new Vector2(1f, 1f);
            // Only the top edge is checked for y, so a value of -1 is never set.
            p = c.WorldToViewportPoint((bounds.max));

            if (p.y > v.y) {
                status.OutOfScreenY = 1;
            }

            return status;
        }
    }
}
