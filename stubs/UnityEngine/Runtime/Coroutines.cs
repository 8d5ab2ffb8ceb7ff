// Stand-in for the engine's coroutine scheduler and its yield instructions (engine host, not rebuilt):
// Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, WaitUntil, WaitWhile,
// AsyncOperation; and for MonoBehaviour.Invoke/InvokeRepeating. A coroutine runs to its first yield inside
// StartCoroutine; `yield return null` (or any other value) resumes it in the next frame after Update;
// WaitForSeconds once the time has passed; WaitForEndOfFrame at the end of the frame; a custom instruction
// (WaitUntil, WWW) once it no longer keeps waiting; a nested IEnumerator runs in place; a Coroutine is waited for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool yieldedAtEndOfFrame;
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Ready has no case for this instruction, so it falls through to the plain-value default and
    /// the coroutine resumes in the next frame after Update, unlike Unity, which resumes it after
    /// the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Starts true and only internal code can set it, so a new operation counts as finished at
        /// once; progress is then only 0 or 1, unlike Unity, which reports a fraction while the
        /// operation runs.
        /// </summary>
        public bool isDone { get; internal set; } = true;

        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>
        /// The value is kept but nothing here reads it, unlike Unity, where false holds a scene
        /// load at progress 0.9 until it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static bool endOfFramePhase;

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.Exists || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waiting = current;
                co.yieldFrame = Time.frameCount;
                co.yieldedAtEndOfFrame = endOfFramePhase;
                if (current is WaitForSeconds wait) co.resumeTime = Time.time + wait.seconds;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waiting;
            if (w is WaitForEndOfFrame)
                return endOfFrame && (Time.frameCount > co.yieldFrame || !co.yieldedAtEndOfFrame);
            if (endOfFrame || Time.frameCount <= co.yieldFrame) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        internal static void Run(bool endOfFrame)
        {
            endOfFramePhase = endOfFrame;
            try
            {
                foreach (Coroutine co in running.ToArray())
                {
                    if (co.done) continue;
                    if (!co.owner.Exists) { Finish(co); continue; }
                    if (Ready(co, endOfFrame)) Step(co);
                }
            }
            finally { endOfFramePhase = false; }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null && co.owner == owner) Finish(co);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in running.Where(c => c.owner == owner && c.routine == routine).ToArray()) Finish(co);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.Where(c => c.owner == owner && c.methodName == methodName).ToArray()) Finish(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.Where(c => ReferenceEquals(c.owner, owner)).ToArray()) Finish(co);
        }
    }

    internal static class Invokes
    {
        sealed class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float rate;
        }

        static readonly List<Pending> pending = new List<Pending>();

        internal static void Clear() { pending.Clear(); }

        internal static void Add(MonoBehaviour owner, string name, float time, float rate)
        {
            pending.Add(new Pending { owner = owner, name = name, due = Time.time + time, rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            pending.RemoveAll(p => ReferenceEquals(p.owner, owner) && (name == null || p.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return pending.Any(p => ReferenceEquals(p.owner, owner) && (name == null || p.name == name));
        }

        internal static void Run()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (!pending.Contains(p) || p.due > Time.time) continue;
                if (!p.owner.Exists) { pending.Remove(p); continue; }
                if (!p.owner.gameObject.activeInHierarchy) continue;
                if (p.rate > 0f) p.due += p.rate;
                else pending.Remove(p);
                Messages.Call(p.owner, p.name, null, true);
            }
        }
    }
}
