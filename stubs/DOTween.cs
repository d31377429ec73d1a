// Stand-in for DOTween (DG.Tweening), not the real library: sequences of timed callbacks only,
// moved on by the host's frames through ManualUpdate.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Sequence
    {
        internal double Elapsed;
        internal readonly List<KeyValuePair<float, TweenCallback>> Callbacks = new List<KeyValuePair<float, TweenCallback>>();

        /// <summary>Runs the callback once the sequence's elapsed time reaches atPosition.</summary>
        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            int i = Callbacks.Count;
            while (i > 0 && Callbacks[i - 1].Key > atPosition)
            {
                i--;
            }
            Callbacks.Insert(i, new KeyValuePair<float, TweenCallback>(atPosition, callback));
            return this;
        }
    }

    public static class DOTween
    {
        static readonly List<Sequence> Playing = new List<Sequence>();

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Playing.Add(sequence);
            return sequence;
        }

        /// <summary>Moves every sequence made before this call on by deltaTime and runs the
        /// callbacks it reaches, earliest first; a finished sequence is dropped.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Sequence sequence in Playing.ToArray())
            {
                sequence.Elapsed += deltaTime;
                while (sequence.Callbacks.Count > 0 && sequence.Callbacks[0].Key <= sequence.Elapsed)
                {
                    TweenCallback callback = sequence.Callbacks[0].Value;
                    sequence.Callbacks.RemoveAt(0);
                    callback();
                }
                if (sequence.Callbacks.Count == 0)
                {
                    Playing.Remove(sequence);
                }
            }
        }
    }
}
