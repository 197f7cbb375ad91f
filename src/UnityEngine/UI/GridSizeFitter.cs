namespace UnityEngine.UI
{
    /// <summary>
    /// Fits the cells of the content's GridLayoutGroup to the viewport (constraintCount columns
    /// across its width, or rows down its height), then lets the scroll rect run.
    /// LoopScrollManager.Start calls StartFit when one is on the list.
    /// </summary>
    public class GridSizeFitter : MonoBehaviour
    {
        public void StartFit()
        {
            LoopScrollRect scroll = GetComponent<LoopScrollRect>();
            GridLayoutGroup grid = scroll.content.GetComponent<GridLayoutGroup>();
            if (grid != null)
            {
                Vector2 cell = grid.cellSize;
                Vector2 view = scroll.viewport.sizeDelta;
                if (grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
                    cell.x = (view.x - grid.spacing.x * (grid.constraintCount - 1)) / grid.constraintCount;
                else if (grid.constraint == GridLayoutGroup.Constraint.FixedRowCount)
                    cell.y = (view.y - grid.spacing.y * (grid.constraintCount - 1)) / grid.constraintCount;
                grid.cellSize = cell;
            }
            scroll.enabled = true;
        }
    }
}
