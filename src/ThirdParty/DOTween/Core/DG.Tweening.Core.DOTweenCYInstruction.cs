namespace DG.Tweening
{
    using UnityEngine;

    /// <summary>
    /// Unity polls keepWaiting every frame. Every wait also ends as soon as the tween is killed,
    /// because active becomes false.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>Waits until the tween is killed or complete
        /// (and eventual delay is elapsed)</summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            Tween t;

            public override bool keepWaiting
            {
                get
                {
                    return t.active && !t.IsComplete();
                }
            }

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }
        }


        /// <summary>Waits until the tween is killed or rewinded</summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            Tween t;

            public override bool keepWaiting
            {
                get
                {
                    // Before the first play it always keeps waiting. After that it stops when
                    // position × (completed loops + 1) reaches 0, as after a rewind.
                    return t.active && (!t.playedOnce || (t.position * (t.CompletedLoops() + 1)) > 0);
                }
            }

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }
        }


        /// <summary>Waits until the tween is killed</summary>
        public class WaitForKill : CustomYieldInstruction
        {
            Tween t;

            public override bool keepWaiting
            {
                get
                {
                    return t.active;
                }
            }

            public WaitForKill(Tween tween)
            {
                t = tween;
            }
        }


        /// <summary>Waits until the tween is killed or has gone through the
        /// given amount of loops</summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            Tween t;
            int elapsedLoops;

            public override bool keepWaiting
            {
                get
                {
                    // Stops once CompletedLoops reaches elapsedLoops. For elapsedLoops 0 or less,
                    // it stops on the first check.
                    return t.active && t.CompletedLoops() < elapsedLoops;
                }
            }

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
        }


        /// <summary>Waits until the tween is killed or has reached the given position
        /// (loops included, delays excluded)</summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            Tween t;
            float position;

            public override bool keepWaiting
            {
                get
                {
                    // Position is scaled by completed loops + 1: at 0.5 with 1 completed loop the
                    // value is 1.0.
                    return t.active && t.position * (t.CompletedLoops() + 1) < position;
                }
            }

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
        }


        /// <summary>Waits until the tween is killed or has started
        /// (meaning when the tween is set in a playing state the first time,
        /// after any eventual delay)</summary>
        public class WaitForStart : CustomYieldInstruction
        {
            Tween t;

            public override bool keepWaiting
            {
                get
                {
                    // playedOnce turns true on the first transition into playing, after any delay.
                    return t.active && !t.playedOnce;
                }
            }

            public WaitForStart(Tween tween)
            {
                t = tween;
            }
        }
    }
}
