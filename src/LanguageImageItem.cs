/*
 * Swaps an Image's override sprite to the entry in sprites at LanguageManager.LanguageId, and
 * optionally resizes the Image to native size.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageImageItem : LanguageItem
{
    public bool nativeSize;
    Image image;
    public List<Sprite> sprites;

    protected new void Awake()
    {
        base.Awake();

        // 补齐数量
        for (int i = sprites.Count; i < LanguageManager.Languages.Length; i++)
            sprites.Add(null);

        image = GetComponent<Image>();
    }

    public override void Refresh()
    {
        // Awake pads sprites with nulls up to the language count, so a missing entry clears the
        // override instead of indexing out of range.
        image.overrideSprite = sprites[LanguageManager.LanguageId];

        if (nativeSize)
            image.SetNativeSize();
    }
}
