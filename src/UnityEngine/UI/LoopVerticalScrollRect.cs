/*
 * Turns the looping scroll list into a vertical one: an item's size is its preferred height plus
 * the content spacing, and vectors are read and built on the y axis only. Each update checks the
 * bottom edge and then the top edge of the view against the content's. At each end it adds an item
 * where the view reaches past the content, or removes one where the content overhangs the view by
 * more than threshold.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Loop Vertical Scroll Rect", 53), ExecuteInEditMode]
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override float GetSize(RectTransform item)
        {
            float size = LayoutUtility.GetPreferredHeight(item);
            return size + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = -1;
            GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
            // Only a grid with a fixed column count is accepted; any other constraint is logged,
            // and Awake carries on.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                LogSystem.LogError("[LoopVerticalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            if (viewBounds.min.y < contentBounds.min.y)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // threshold grows to 110% of the largest item added, e.g. an item 200 high
                    // makes it 220, so an item is removed only once the content overhangs by more
                    // than that.
                    if (threshold < size)
                        threshold = size * 1.1f;
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }


            if (viewBounds.max.y > contentBounds.max.y)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                        threshold = size * 1.1f;
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            return changed;
        }
    }
}
