// Stand-in for Unity's coroutine types (engine not available here): what a coroutine yields, and the running coroutine.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// The operation always reports that it is finished, with full progress. Unity reports the
        /// real state while loading goes on.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, Fixed, EndOfFrame, Child }
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal Wait wait;
        internal int frame;
        internal float until;
        internal Coroutine child;

        internal void Stop() { done = true; owner.routines.Remove(this); StandIn.routines.Remove(this); }

        internal void Advance()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (System.Exception e) { StandIn.LogException(e); more = false; }
            if (done) return;
            if (!more) { Finish(); return; }
            object y = routine.Current;
            child = null;
            if (y is WaitForSeconds) { wait = Wait.Time; until = Time.time + ((WaitForSeconds)y).seconds; }
            else if (y is WaitForFixedUpdate) wait = Wait.Fixed;
            else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
            else if (y is Coroutine && !((Coroutine)y).done) { wait = Wait.Child; child = (Coroutine)y; }
            else { wait = Wait.Frame; frame = Time.frameCount; }
        }

        void Finish()
        {
            Stop();
            foreach (var c in StandIn.routines.ToArray())
                if (!c.done && c.wait == Wait.Child && c.child == this) c.Advance();
        }
    }
}
