/*
 * Renders chat text with inline icons by stacking three NGUI labels. The text setter gives the
 * full markup to textLabel and a string of only the known four-character {xx} keys to symbolLabel,
 * and also to specialLabel when it is present. While textLabel lays out its text, GetSymbolEx
 * reports which keys are symbols and SymbolOffset records where each one lands. OnFillSymbol and
 * OnFillSpecialSymbol then move the icon quads of the overlay labels onto those recorded
 * positions. The symbol table is static and shared by every instance, and Awake must run before
 * text is set because it creates symPos and symPosIndex and wires these callbacks.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using System;

public class FChatLabel : MonoBehaviour
{
    public int fontSize = 26;
    public int width = 100;
    public int spacingY;
    public float symbolSpacingX = 6f;
    public UILabel.Overflow overflowMethod = UILabel.Overflow.ResizeHeight;
    public UIFont uiFont;
    public Font font;
    public int depth;
    public int maxLine;
    public UIWidget.Pivot pivot;
    public UILabel textLabel;
    public UILabel symbolLabel;
    public UILabel specialLabel;

    string mText = string.Empty;
    string realText;
    int matchCnt;

    /// <summary>
    /// Shared by all instances and filled once from the first instance's uiFont, keyed by each
    /// symbol's sequence.
    /// </summary>
    static public Dictionary<string, BMSymbol> symbols = new Dictionary<string, BMSymbol>();
    /// <summary>
    /// Maps a character index in textLabel's text to the layout position of the symbol found there;
    /// symPosIndex holds the same indices in the order they were recorded.
    /// </summary>
    Dictionary<int, Vector2> symPos;
    List<int> symPosIndex;
    float symbolScale;

    public int height
    {
        get
        {
            return textLabel.height;
        }
    }

    public FLabelClick.ParseUrlFunc ParseUrl
    {
        set
        {
            FLabelClick urlClick = textLabel.GetComponent<FLabelClick>();
            if (urlClick != null)
            {
                urlClick.ParseUrl = value;
            }
        }
    }

    public string text
    {
        get
        {
            return mText;
        }
        set
        {
            // Empty input clears all labels and returns without touching the recorded symbol
            // positions.
            if (string.IsNullOrEmpty(value))
            {
                mText = string.Empty;
                textLabel.text = string.Empty;
                symbolLabel.text = string.Empty;
                if (specialLabel)
                    specialLabel.text = string.Empty;
                return;
            }

            // Positions from the previous text are dropped so that the overlay quads follow only
            // the symbols of the new text.
            symPos.Clear();
            symPosIndex.Clear();
            matchCnt = 0;
            mText = value;
            string str = string.Empty;
            // Matching runs on the text with colour codes stripped, so markup such as [ff0000]
            // adds no tokens of its own.
            realText = NGUIText.StripSymbols(mText);

            try
            {
                // A token is a brace, two word characters and a closing brace, e.g. {vc}; tokens
                // that are not in the table are left out of str.
                MatchCollection tmpMc = Regex.Matches(realText, @"\{\w\w\}");
                if (tmpMc.Count > 0)
                {
                    for (int i = 0; i < tmpMc.Count; i++)
                    {
                        Match m = tmpMc[i];
                        if (symbols.ContainsKey(m.Value))
                        {
                            str += m.Value;
                            symbolLabel.bitmapFont.MatchSymbol(m.Value, 0, m.Value.Length);
                        }
                    }
                    // matchCnt counts only the four-character keys present in the table, so
                    // the pad loop can zero quads for icons that were never placed.
                    matchCnt = str.Length / 4;
                }
            }
            catch (Exception ex)
            {
                FFileLogger.Log(ex.ToString());
                str = string.Empty;
                matchCnt = 0;
            }


            // textLabel gets the full markup; the overlays take its size and receive only the
            // joined icon keys, e.g. "{v3}{vc}".
            textLabel.text = mText;
            Vector2 tmpSize = textLabel.localSize;
            symbolLabel.width = textLabel.width;
            symbolLabel.height = textLabel.height;
            symbolLabel.text = str;
            if (specialLabel)
            {
                specialLabel.width = textLabel.width;
                specialLabel.height = textLabel.height;
                specialLabel.text = str;
            }
            textLabel.ResizeCollider();
        }
    }

    /// <summary>
    /// Replaces every occurrence of find in specialLabel's text; an empty find or a missing
    /// specialLabel leaves it unchanged.
    /// </summary>
    public void setspecial(string find, string replace)
    {
        if (specialLabel && !string.IsNullOrEmpty(find))
        {
            string str = specialLabel.text.Replace(find, replace);
            specialLabel.text = str;
        }
    }

    /// <summary>
    /// Copies the inspector settings onto the labels and hooks the layout callbacks; the overlays
    /// draw at depth + 1 so the icons sit above the text.
    /// </summary>
    void Awake()
    {
        InitList();
        textLabel.trueTypeFont = font;
        textLabel.spacingY = spacingY;
        textLabel.fontSize = fontSize;
        textLabel.overflowMethod = overflowMethod;
        textLabel.pivot = pivot;
        textLabel.width = width;
        textLabel.depth = depth;
        textLabel.transform.localPosition = Vector3.zero;
        textLabel.GetSymbolEx = GetSymbolEx;
        textLabel.SymbolOffset = SymbolOffset;
        symbolLabel.bitmapFont = uiFont;
        symbolLabel.fontSize = fontSize;
        // The overlays use ShrinkContent unless the chosen overflow is ClampContent, in which case
        // they copy it.
        if (overflowMethod != UILabel.Overflow.ClampContent)
        {
            symbolLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        }
        else
        {
            symbolLabel.overflowMethod = overflowMethod;
        }
        symbolLabel.pivot = pivot;
        symbolLabel.depth = depth + 1;
        symbolLabel.transform.localPosition = Vector3.zero;
        symbolLabel.OnFillSymbol = OnFillSymbol;

        if (specialLabel)
        {
            specialLabel.bitmapFont = uiFont;
            specialLabel.fontSize = fontSize;
            if (overflowMethod != UILabel.Overflow.ClampContent)
            {
                specialLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
            }
            else
            {
                specialLabel.overflowMethod = overflowMethod;
            }
            specialLabel.pivot = pivot;
            specialLabel.depth = depth + 1;
            specialLabel.transform.localPosition = Vector3.zero;
            specialLabel.OnFillSymbol = OnFillSpecialSymbol;
        }

        // Scales font symbols to the text size: fontSize 26 with a font defaultSize of 26 and
        // pixelSize 1 gives a scale of 1, and defaultSize 13 gives 2. The horizontal symbol
        // spacing is scaled by the same factor.
        textLabel.symbolScale = fontSize / (float)uiFont.defaultSize * uiFont.pixelSize;
        symbolSpacingX *= textLabel.symbolScale;
        textLabel.symbolSpacingX = symbolSpacingX;
        symbolScale = textLabel.symbolScale;
    }

    void OnDestroy()
    {
        if (symPosIndex != null)
        {
            symPosIndex.Clear();
        }
        if (symPos != null)
        {
            symPos.Clear();
        }
        if (symbolLabel)
        {
            symbolLabel.OnFillSymbol = null;
        }
        if (textLabel)
        {
            textLabel.GetSymbolEx = null;
            textLabel.SymbolOffset = null;
        }
        if (specialLabel)
        {
            specialLabel.OnFillSymbol = null;
        }
    }

    /// <summary>
    /// The static table is filled only while it is empty, so later instances reuse it whatever
    /// their own uiFont is; each symbol added is marked changed and validated against the font's
    /// atlas.
    /// </summary>
    private void InitList()
    {
        List<BMSymbol> tmpBMSymbol;
        if (symbols.Count <= 0)
        {
            tmpBMSymbol = uiFont.symbols;
            for (int i = 0; i < tmpBMSymbol.Count; i++)
            {
                if (!symbols.ContainsKey(tmpBMSymbol[i].sequence))
                {
                    symbols.Add(tmpBMSymbol[i].sequence, tmpBMSymbol[i]);
                    tmpBMSymbol[i].MarkAsChanged();
                    tmpBMSymbol[i].Validate(uiFont.atlas);
                }
            }
        }
        symPosIndex = new List<int>();
        symPos = new Dictionary<int, Vector2>();
    }

    /// <summary>
    /// Called by textLabel during layout. Only the four characters starting at index are looked up,
    /// and when fewer than four remain (e.g. index 8 in a string of length 11) the result is null.
    /// </summary>
    private BMSymbol GetSymbolEx(string text, int index, int textLength)
    {
        if (index + 4 <= textLength)
        {
            string subStr = text.Substring(index, 4);

            if (symbols.ContainsKey(subStr))
            {
                return symbols[subStr];
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps the first position reported for each text index; the append order in symPosIndex is
    /// the order in which the fill methods pair positions with overlay quads.
    /// </summary>
    private void SymbolOffset(float x, float y, int textIndex)
    {
        if (!symPos.ContainsKey(textIndex))
        {
            symPos.Add(textIndex, new Vector2(x, y));
            symPosIndex.Add(textIndex);
        }
    }

    /// <summary>
    /// Rewrites the overlay's geometry in place. The i-th recorded symbol position moves the i-th
    /// four-vertex quad, and the quad keeps its own width and height. The loop stops when vertices
    /// or positions run out.
    /// </summary>
    void OnFillSymbol()
    {
        BetterList<Vector3> geomVerts = symbolLabel.geometry.verts;
        if (geomVerts.size > 0)
        {
            int vid = 0;
            int pos = 0;
            int trueMatch = 0;
            Vector2 beginPos;
            Vector2 size;
            float spaceX = symbolSpacingX * 0.5f;

            for (int i = 0; i < symPosIndex.Count; i++)
            {
                pos = symPosIndex[i];
                if (vid >= geomVerts.buffer.Length ||
                    !symPos.ContainsKey(pos))
                {
                    break;
                }
                // Vertex 0 is left-bottom, 1 is left-top and 2 is right-top, so these differences
                // give the quad's width and height.
                size.x = geomVerts.buffer[vid + 2].x - geomVerts.buffer[vid].x;
                size.y = geomVerts.buffer[vid + 1].y - geomVerts.buffer[vid].y;
                beginPos = symPos[pos];
                // Adds half the spacing on the left and centres the quad vertically within the
                // font size; e.g. fontSize 26 and a height of 20 move it down 3.
                beginPos.x += spaceX;
                beginPos.y += (fontSize - size.y) * 0.5f;
                //left-bottom
                geomVerts.buffer[vid].x = beginPos.x;
                // The recorded y is treated as a downward distance, so the top edge sits at -y and
                // the bottom at -y minus the height.
                geomVerts.buffer[vid++].y = -beginPos.y - size.y;
                //left-top
                geomVerts.buffer[vid].x = beginPos.x;
                geomVerts.buffer[vid++].y = -beginPos.y;
                //right-top
                geomVerts.buffer[vid].x = beginPos.x + size.x;
                geomVerts.buffer[vid++].y = -beginPos.y;
                //right-bottom
                geomVerts.buffer[vid].x = beginPos.x + size.x;
                geomVerts.buffer[vid++].y = -beginPos.y - size.y;

                ++trueMatch;
            }
            //pads
            for (int j = trueMatch; j < matchCnt; j++)
            {
                // E.g. with three keys matched but only two positions recorded, vertices 8 to 11
                // are set to zero, which gives that quad no area.
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
            }
        }
    }
    /// <summary>
    /// Applies the same placement as OnFillSymbol to specialLabel's geometry, using the same
    /// recorded positions and matchCnt.
    /// </summary>
    void OnFillSpecialSymbol()
    {
        if (specialLabel == null)
            return;

        BetterList<Vector3> geomVerts = specialLabel.geometry.verts;
        if (geomVerts.size > 0)
        {
            int vid = 0;
            int pos = 0;
            int trueMatch = 0;
            Vector2 beginPos;
            Vector2 size;
            float spaceX = symbolSpacingX * 0.5f;

            for (int i = 0; i < symPosIndex.Count; i++)
            {
                pos = symPosIndex[i];
                if (vid >= geomVerts.buffer.Length ||
                    !symPos.ContainsKey(pos))
                {
                    break;
                }
                size.x = geomVerts.buffer[vid + 2].x - geomVerts.buffer[vid].x;
                size.y = geomVerts.buffer[vid + 1].y - geomVerts.buffer[vid].y;
                beginPos = symPos[pos];
                beginPos.x += spaceX;
                beginPos.y += (fontSize - size.y) * 0.5f;
                //left-bottom
                geomVerts.buffer[vid].x = beginPos.x;
                geomVerts.buffer[vid++].y = -beginPos.y - size.y;
                //left-top
                geomVerts.buffer[vid].x = beginPos.x;
                geomVerts.buffer[vid++].y = -beginPos.y;
                //right-top
                geomVerts.buffer[vid].x = beginPos.x + size.x;
                geomVerts.buffer[vid++].y = -beginPos.y;
                //right-bottom
                geomVerts.buffer[vid].x = beginPos.x + size.x;
                geomVerts.buffer[vid++].y = -beginPos.y - size.y;

                ++trueMatch;
            }
            //pads
            for (int j = trueMatch; j < matchCnt; j++)
            {
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
                geomVerts.buffer[vid].x = 0;
                geomVerts.buffer[vid++].y = 0;
            }
        }
    }
}
