// Stand-in for the NGUI UI toolkit's TypewriterEffect: put on a label, it shows the label's text a
// few characters at a time (charactersPerSecond; an inline colour/style tag appears at once), then
// runs its onFinished delegates. Finish shows the whole text at once and ends the effect.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    static readonly Regex sMarkup = new Regex(@"^\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText = "";
    int mCurrentOffset = 0;
    float mNextChar = 0f;
    bool mActive = false;
    bool mReset = false;

    // the label's text is taken on the next frame, not here: a label may get its text after this
    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    // hidden or destroyed while typing, it leaves the label its whole text, not a cut-off one
    void OnDisable()
    {
        if (mActive && !mReset && mLabel != null) mLabel.text = mFullText;
    }

    void TakeText()
    {
        mReset = false;
        mLabel = GetComponent<UILabel>();
        if (mLabel == null) return;
        mFullText = mLabel.text;
        mCurrentOffset = 0;
        mNextChar = 0f;
        mLabel.text = "";
    }

    void Update()
    {
        if (mActive && mReset) TakeText();
        if (!mActive || mLabel == null) return;
        mNextChar += Time.deltaTime * Mathf.Max(1, charsPerSecond);
        while (mNextChar >= 1f && mCurrentOffset < mFullText.Length)
        {
            Match m = sMarkup.Match(mFullText.Substring(mCurrentOffset));
            if (m.Success) mCurrentOffset += m.Length;
            else
            {
                mCurrentOffset++;
                mNextChar -= 1f;
            }
        }
        if (mCurrentOffset > mFullText.Length) mCurrentOffset = mFullText.Length;
        mLabel.text = mFullText.Substring(0, mCurrentOffset);
        if (mCurrentOffset >= mFullText.Length) Done();
    }

    /// <summary>Shows the whole text now and ends the effect.</summary>
    public void Finish()
    {
        if (!mActive) return;
        if (mReset) TakeText();
        mCurrentOffset = mFullText.Length;
        if (mLabel != null) mLabel.text = mFullText;
        Done();
    }

    void Done()
    {
        mActive = false;
        EventDelegate.Execute(onFinished);
    }
}
