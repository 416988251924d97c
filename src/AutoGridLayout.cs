/*
 * Grid layout that stretches its cells to fill the rect. A fixed column count (when m_IsColumn is
 * set) or a fixed row count, with values of 0 or less treated as 1, fixes the other dimension from
 * the child count, and the rect minus padding and spacing is then split evenly.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Layout/Auto Grid Layout Group", 152), ExecuteInEditMode]
public class AutoGridLayout : GridLayoutGroup
{
    [SerializeField] bool m_IsColumn = false;
    [SerializeField] int m_Column = 1;
    [SerializeField] int m_Row = 1;

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();

        // 1. Calculate Column & Row
        float fitColumn = -1;
        float fitRow = -1;
        if (m_IsColumn)
        {
            fitColumn = m_Column;
            if (fitColumn <= 0) fitColumn = 1;
            // The division is in floats before rounding up, so 7 children in 3 columns gives 7 / 3
            // = 2.33, which rounds up to 3 rows.
            fitRow = Mathf.CeilToInt(transform.childCount / fitColumn);
        }
        else // row
        {
            fitRow = m_Row;
            if (fitRow <= 0) fitRow = 1;
            fitColumn = Mathf.CeilToInt(transform.childCount / fitRow);
        }

        // 2. Calculate Cell Size
        float parentHeight =  rectTransform.rect.height - ((fitRow - 1) * spacing.y) - (padding.top + padding.bottom);
        float parentWidth =  rectTransform.rect.width - ((fitColumn - 1) * spacing.x) - (padding.right + padding.left);

        Vector2 cellSize = new Vector2(parentWidth / fitColumn, parentHeight / fitRow);
        this.cellSize = cellSize;
    }

}
