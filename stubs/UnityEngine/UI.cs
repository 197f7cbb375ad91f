// Stand-in for the Unity engine's UI: images, texts, buttons, input fields, dropdowns, grids.
// Nothing is drawn; the values are what views and code set.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite m_OverrideSprite;

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public void SetNativeSize()
        {
            if (overrideSprite != null)
                rectTransform.sizeDelta = overrideSprite.rect.size;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class InputField : UIBehaviour
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Button : UIBehaviour, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            onClick.owner = gameObject;
            onClick.Invoke();
        }

        /// <summary>The Inspector's On Click list (TYPE.METHOD entries, found from the button up
        /// when invoked), then the listeners that code adds.</summary>
        public class ButtonClickedEvent : IViewValue
        {
            readonly List<string> persistent = new List<string>();
            readonly List<Action> listeners = new List<Action>();
            internal GameObject owner;

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            public void Invoke()
            {
                foreach (string entry in persistent)
                {
                    string[] parts = entry.Split('.');
                    Component target = null;
                    for (Transform t = owner != null ? owner.transform : null; t != null && target == null; t = t.parent)
                        target = t.gameObject.components.Find(c => c.GetType().Name == parts[0]);
                    if (target == null)
                        Debug.LogError("click list: no " + entry);
                    else
                        Call(target, parts[1]);
                }
                foreach (Action call in new List<Action>(listeners))
                    call();
            }

            static void Call(Component target, string method)
            {
                try
                {
                    target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Engine.Report(e.InnerException);
                }
            }

            void IViewValue.Parse(string text)
            {
                persistent.AddRange(text.Split(','));
            }

            object IViewValue.Copy()
            {
                ButtonClickedEvent copy = new ButtonClickedEvent();
                copy.persistent.AddRange(persistent);
                return copy;
            }
        }
    }

    public class Dropdown : UIBehaviour
    {
        [SerializeField] int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>Tells the listeners only when the value changes.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Value == value)
                    return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }

        public class DropdownEvent
        {
            readonly List<Action<int>> listeners = new List<Action<int>>();

            public void AddListener(Action<int> call)
            {
                listeners.Add(call);
            }

            public void Invoke(int value)
            {
                foreach (Action<int> call in new List<Action<int>>(listeners))
                    call(value);
            }
        }
    }

    /// <summary>No layout engine: the preferred size is the size the view or code set.</summary>
    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect)
        {
            return rect.sizeDelta.x;
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            return rect.sizeDelta.y;
        }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        public Constraint constraint;
        public int constraintCount = 2;
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
