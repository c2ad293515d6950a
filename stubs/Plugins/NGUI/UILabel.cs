// Stand-in for the NGUI UI toolkit's UILabel: a text widget. Nothing is drawn; the text is kept as
// set (colour tags included) and, for the resizing overflow modes, the label's size follows the text
// measured in a plain way (an ASCII character is half the font size wide, any other character the
// full font size; a line is one font size high).
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ResizeFreely,
        ResizeHeight,
    }

    // NGUI's inline markup: colour [RRGGBB]/[RRGGBBAA], end of colour [-], styles [b] [i] [u] [s]
    // [sub] [sup] [c] and [url=...], each with its closing form.
    static readonly Regex sMarkup = new Regex(@"\[(?:[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] Color mEffectColor = Color.black;
    UIFont mFont;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            ProcessText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = value;
            ProcessText();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            ProcessText();
        }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public override int width
    {
        get { return mWidth; }
        set
        {
            // A freely resizing label takes its width from the text.
            if (mOverflow == Overflow.ResizeFreely) return;
            mWidth = value;
            ProcessText();
        }
    }

    public override int height
    {
        get { return mHeight; }
        set
        {
            if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) return;
            mHeight = value;
        }
    }

    /// <summary>Sets the size from the text for the resizing overflow modes.</summary>
    void ProcessText()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        string plain = sMarkup.Replace(mText, "");
        string[] lines = plain.Replace("\r", "").Split('\n');
        int lineCount = 0;
        float widest = 0f;
        foreach (string line in lines)
        {
            float w = 0f;
            int rows = 1;
            foreach (char ch in line)
            {
                float cw = ch < 128 ? mFontSize * 0.5f : mFontSize;
                // ResizeHeight keeps the width and wraps the text into more rows.
                if (mOverflow == Overflow.ResizeHeight && w > 0f && w + cw > mWidth)
                {
                    rows++;
                    w = 0f;
                }
                w += cw;
                if (w > widest) widest = w;
            }
            lineCount += rows;
        }
        if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.CeilToInt(widest));
        mHeight = Mathf.Max(2, lineCount * mFontSize);
    }
}
