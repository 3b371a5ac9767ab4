/*
 * Builds the ordered list of sprite names that makes up one frame animation from an NGUI atlas.
 * BuildSequence resets all three fields on each call, so one instance can be rebuilt in place for
 * another prefix.
 */
using UnityEngine;
using System.Collections.Generic;

public class AniSpriteSeq
{
    /// <summary> 帧动画 前缀名</summary>
    public string sequencePrefix;
    /// <summary> 是否具有倒播序列</summary>
    public bool isPingpong;
    /// <summary> 顺序播放序列</summary>
    public List<string> sequence = new List<string>();

    /// <summary>
    /// 创建播放序列
    /// </summary>
    /// <param name="_mSprite">包含这些连续图片的图集</param>
    /// <param name="namePrefix">帧动画名的 前缀</param>
    /// <param name="_isPingPong">是否需要倒播</param>
    public void BuildSequence(UIAtlas _mSprite, string namePrefix, bool _isPingPong)
    {
        sequence.Clear();
        this.sequencePrefix = namePrefix;
        this.isPingpong = _isPingPong;
        if (_mSprite != null)
        {
            List<UIAtlas.Sprite> allSprites = _mSprite.spriteList;
            for (int i = 0, imax = allSprites.Count; i < imax; i++)
            {
                UIAtlas.Sprite s = allSprites[i];
                // An empty or null prefix takes every sprite in the atlas.
                if (string.IsNullOrEmpty(sequencePrefix) || s.name.StartsWith(sequencePrefix))
                {
                    sequence.Add(s.name);
                }
            }
            // Sorts with the default string comparison, so "run10" comes before "run2" unless
            // frame numbers are zero-padded.
            sequence.Sort();
        }
        // Appends frames back down to index 1, so [a,b,c] becomes [a,b,c,c,b]; lists of two or
        // fewer frames stay unchanged, and a null atlas leaves the list empty.
        if (isPingpong && sequence.Count > 2)
        {
            for (int i = sequence.Count - 1; i > 0; i--)
            {
                sequence.Add(sequence[i]);
            }
        }
    }
}
