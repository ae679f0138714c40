using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Class that allows to yield while waiting for tweens to be completed
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>
        /// Waits until the tween is killed or complete.
        /// </summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            /// <summary>
            /// Waits while the tween is still active and not yet complete; a killed tween ends the
            /// wait at once.
            /// </summary>
            private readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get
                {
                    return t.active && !t.IsComplete();
                }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or rewinded.
        /// </summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            /// <summary>
            /// Ends the wait once the tween is killed, or once it has played and is back at
            /// position 0 of its first loop.
            /// </summary>
            private readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get
                {
                    // The product is zero only when position is 0, and completedLoops + 1 is never
                    // zero, so any nonzero position keeps the wait going.
                    return t.active && (!t.playedOnce || (t.position * (t.CompletedLoops() + 1)) > 0);
                }
            }
        }

        /// <summary>
        /// Waits until the tween is killed.
        /// </summary>
        public class WaitForKill : CustomYieldInstruction
        {
            private readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get
                {
                    return t.active;
                }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or the specified amounts of loops have passed.
        /// </summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            /// <summary>
            /// Ends the wait once the tween is killed or CompletedLoops reaches elapsedLoops, e.g.
            /// 3 waits through three full loops.
            /// </summary>
            private readonly Tween t;
            private readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            public override bool keepWaiting
            {
                get
                {
                    return t.active && t.CompletedLoops() < elapsedLoops;
                }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or has reached the specified position.
        /// Does not wait if the tween has already reached that position.
        /// </summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            /// <summary>
            /// Position is scaled by completed loops plus one. For example, 0.5 into the second
            /// loop gives 0.5 * 2 = 1.0 against the target.
            /// </summary>
            private readonly Tween t;
            private readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            public override bool keepWaiting
            {
                get
                {
                    return t.active && (t.position * (t.CompletedLoops() + 1)) < position;
                }
            }
        }

        /// <summary>
        /// Waits until the tween is killed or is started.
        /// Does not wait if the tween has already played once.
        /// </summary>
        public class WaitForStart : CustomYieldInstruction
        {
            /// <summary>
            /// Ends the wait once the tween is killed or has played at least once.
            /// </summary>
            private readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting
            {
                get
                {
                    return t.active && !t.playedOnce;
                }
            }
        }
    }
}
