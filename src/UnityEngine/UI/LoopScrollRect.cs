using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll list that holds cells only for the rows in view. Once enabled it asks for cells
    /// (m_spawnCallBack) and fills them (m_callBack) until the viewport is covered; as the content
    /// is dragged, cells leaving the view are given back (m_despawnCallBack) and new ones are added
    /// at the other end. Subclasses give the axis. There is no layout engine: the list places its
    /// cells one after another from the content's start, which is the viewport's start when the
    /// content's anchoredPosition is zero.
    /// </summary>
    public abstract class LoopScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public Vector2 velocity;
        public int totalCount;
        public LoopScrollManager.LoopScrollCallBack m_callBack;
        public LoopScrollManager.SpawnCallBack m_spawnCallBack;
        public LoopScrollManager.DespawnCallBack m_despawnCallBack;
        public LoopScrollManager.MoveDirCallback m_moveCallback;

        protected float contentSpacing = 0;
        //内容沿轴增长的方向：1 为 +x，-1 为 -y
        protected int directionSign = 0;
        //内容超出视口多远才回收端点的格子
        protected float threshold = 0;

        //持有的第一个格子的序号，和最后一个之后的序号
        private int itemTypeStart = 0;
        private int itemTypeEnd = 0;
        private List<RectTransform> cells = new List<RectTransform>();
        private GridLayoutGroup grid;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected virtual void Awake()
        {
            grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null)
                contentSpacing = GetDimension(grid.spacing);
        }

        void LateUpdate()
        {
            bool changed = true;
            while (changed)
            {
                changed = UpdateItems(Span(0, directionSign * GetDimension(viewport.sizeDelta)), Span(ContentStart(), ContentStart() + directionSign * ContentLength()));
                changed |= Clamp();
            }
        }

        /// <summary>
        /// Gives every cell back and returns the content to its start.
        /// </summary>
        public void ClearCells()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                m_despawnCallBack(cells[i], itemTypeStart + i);
            }
            cells.Clear();
            itemTypeStart = 0;
            itemTypeEnd = 0;
            content.anchoredPosition = Vector2.zero;
            velocity = Vector2.zero;
        }

        public void RefreshData()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                m_callBack(cells[i].gameObject, itemTypeStart + i);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            velocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData eventData)
        {
            float delta = GetDimension(eventData.delta);
            content.anchoredPosition += Along(delta);
            velocity = Along(delta) / Time.deltaTime;
            if (m_moveCallback != null)
            {
                if (directionSign > 0)
                    m_moveCallback(delta > 0 ? MoveDirection.Right : MoveDirection.Left);
                else
                    m_moveCallback(delta > 0 ? MoveDirection.Up : MoveDirection.Down);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            velocity = Vector2.zero;
        }

        protected float NewItemAtStart()
        {
            if (itemTypeStart <= 0)
                return 0;
            itemTypeStart--;
            float size = Spawn(itemTypeStart, true);
            //内容在起点变长：移回去，已显示的格子不动
            content.anchoredPosition += GetVector(size);
            return size;
        }

        protected float NewItemAtEnd()
        {
            if (itemTypeEnd >= totalCount)
                return 0;
            itemTypeEnd++;
            return Spawn(itemTypeEnd - 1, false);
        }

        protected float DeleteItemAtStart()
        {
            if (cells.Count == 0)
                return 0;
            RectTransform cell = cells[0];
            float size = GetSize(cell);
            cells.RemoveAt(0);
            m_despawnCallBack(cell, itemTypeStart);
            itemTypeStart++;
            content.anchoredPosition -= GetVector(size);
            Place();
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (cells.Count == 0)
                return 0;
            RectTransform cell = cells[cells.Count - 1];
            cells.RemoveAt(cells.Count - 1);
            itemTypeEnd--;
            m_despawnCallBack(cell, itemTypeEnd);
            return GetSize(cell);
        }

        private float Spawn(int index, bool atStart)
        {
            RectTransform cell = m_spawnCallBack().GetComponent<RectTransform>();
            cell.SetParent(content, false);
            if (grid != null)
                cell.sizeDelta = grid.cellSize;
            if (atStart)
            {
                cell.SetAsFirstSibling();
                cells.Insert(0, cell);
            }
            else
            {
                cells.Add(cell);
            }
            m_callBack(cell.gameObject, index);
            Place();
            return GetSize(cell);
        }

        private void Place()
        {
            float offset = 0;
            foreach (RectTransform cell in cells)
            {
                cell.anchoredPosition = Along(directionSign * offset);
                offset += GetSize(cell);
            }
        }

        /// <summary>
        /// Keeps the content from leaving a gap at either end once the first or last cell is held.
        /// </summary>
        private bool Clamp()
        {
            //沿内容增长方向的坐标：视口从 0 到 viewLength
            float start = directionSign * ContentStart();
            float target = start;
            if (itemTypeEnd >= totalCount && target + ContentLength() < GetDimension(viewport.sizeDelta))
                target = GetDimension(viewport.sizeDelta) - ContentLength();
            if (itemTypeStart <= 0 && target > 0)
                target = 0;
            if (target == start)
                return false;
            content.anchoredPosition += Along(directionSign * (target - start));
            return true;
        }

        private float ContentStart()
        {
            return GetDimension(content.anchoredPosition);
        }

        private float ContentLength()
        {
            float length = 0;
            foreach (RectTransform cell in cells)
            {
                length += GetSize(cell);
            }
            return length;
        }

        /// <summary>
        /// A vector whose component on this list's axis is value.
        /// </summary>
        private Vector2 Along(float value)
        {
            return GetVector(-directionSign * value);
        }

        /// <summary>
        /// Both axes get the span; each subclass reads its own.
        /// </summary>
        private static Bounds Span(float a, float b)
        {
            Bounds bounds = new Bounds();
            float min = a < b ? a : b;
            float max = a < b ? b : a;
            bounds.SetMinMax(new Vector3(min, min, 0), new Vector3(max, max, 0));
            return bounds;
        }
    }
}
