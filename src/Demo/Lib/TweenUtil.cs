using UnityEngine;

namespace Demo.Lib
{
    /// <summary>
    /// Starts a UI toolkit tween on an object in one call: the tween component (added when
    /// missing) is set to go from 'from' to 'to' in duration seconds after delay, with the given
    /// style and easing, and played from its start. TweenNumber counts a value with iTween and
    /// calls the object's TweenNumberUpdate(object value) each step.
    /// </summary>
    public static class TweenUtil
    {
        public static TweenPosition TweenMove(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0f,
            UITweener.Style style = UITweener.Style.Once, UITweener.Method method = UITweener.Method.Linear)
        {
            TweenPosition tween = UITweener.Begin<TweenPosition>(go, duration);
            tween.from = from;
            tween.to = to;
            Play(tween, delay, style, method);
            return tween;
        }

        public static TweenScale TweenScale(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0f,
            UITweener.Style style = UITweener.Style.Once, UITweener.Method method = UITweener.Method.Linear)
        {
            TweenScale tween = UITweener.Begin<TweenScale>(go, duration);
            tween.from = from;
            tween.to = to;
            Play(tween, delay, style, method);
            return tween;
        }

        public static TweenAlpha TweenAlpha(GameObject go, float from, float to, float duration, float delay = 0f,
            UITweener.Style style = UITweener.Style.Once, UITweener.Method method = UITweener.Method.Linear)
        {
            TweenAlpha tween = UITweener.Begin<TweenAlpha>(go, duration);
            tween.from = from;
            tween.to = to;
            Play(tween, delay, style, method);
            return tween;
        }

        /// <summary>
        /// Turns the object about z from 'from' to 'to' degrees.
        /// </summary>
        public static TweenRotation TweenRotation(GameObject go, float from, float to, float duration, float delay = 0f,
            UITweener.Style style = UITweener.Style.Once, UITweener.Method method = UITweener.Method.Linear)
        {
            TweenRotation tween = UITweener.Begin<TweenRotation>(go, duration);
            tween.from = new Vector3(0, 0, from);
            tween.to = new Vector3(0, 0, to);
            Play(tween, delay, style, method);
            return tween;
        }

        /// <summary>
        /// Counts from 'from' to 'to' in time seconds; each step calls TweenNumberUpdate on go with
        /// the current value (a float, passed as object).
        /// </summary>
        public static void TweenNumber(GameObject go, float from, float to, float time, float delay = 0f,
            iTween.LoopType loopType = iTween.LoopType.none, iTween.EaseType easeType = iTween.EaseType.linear)
        {
            iTween.ValueTo(go, iTween.Hash(
                "from", from,
                "to", to,
                "time", time,
                "delay", delay,
                "looptype", loopType,
                "easetype", easeType,
                "onupdate", "TweenNumberUpdate",
                "onupdatetarget", go));
        }

        private static void Play(UITweener tween, float delay, UITweener.Style style, UITweener.Method method)
        {
            tween.delay = delay;
            tween.style = style;
            tween.method = method;
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
