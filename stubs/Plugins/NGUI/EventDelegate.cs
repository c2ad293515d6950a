// Stand-in for the NGUI UI toolkit's EventDelegate: a callback held in the toolkit's
// List<EventDelegate> events (tween onFinished, popup onChange, button onClick ...), with the static
// helpers that add, remove and run the delegates of such a list.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    /// <summary>Removed from its list after it has run once.</summary>
    public bool oneShot = false;

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return mCallback == null;
        Callback cb = obj as Callback;
        if (cb != null) return mCallback != null && mCallback.Equals(cb);
        EventDelegate del = obj as EventDelegate;
        if (del != null) return ReferenceEquals(del, this) || (mCallback != null && mCallback.Equals(del.mCallback));
        return false;
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    /// <summary>Runs every delegate of the list in order. Delegates may add to or remove from the list
    /// while it runs; one-shot delegates are removed after running.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        EventDelegate[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; ++i)
        {
            EventDelegate del = copy[i];
            if (del == null) continue;
            // One removed by an earlier delegate in this run no longer fires.
            if (!list.Contains(del)) continue;
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds the callback unless the list already holds it (then returns that one).</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
            if (d != null && d.Equals(callback)) return d;
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
