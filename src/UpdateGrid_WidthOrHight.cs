using UnityEngine;

/// <summary>
/// Lays out a UGUI grid's children in cells, constraintCount to a line, and keeps the grid's RectTransform as tall
/// (isHight) or as wide as its lines need. currentSpacing is one line's length, gridSubTotaHight the grid's.
/// </summary>
public class UpdateGrid_WidthOrHight : MonoBehaviour
{
	public bool isHight = true;
	public Vector2 cellSize = new Vector2(100f, 100f);
	public Vector2 spacing;
	public int constraintCount = 1;
	public float gridSubTotaHight;

	public float currentSpacing { get { return isHight ? cellSize.y + spacing.y : cellSize.x + spacing.x; } }

	/// <summary>
	/// Sizes the grid for count items; 0 counts its active children.
	/// </summary>
	public void refashGrid(int count)
	{
		if (count == 0)
			foreach (Transform child in transform) if (child.gameObject.activeSelf) count++;
		SetLength(Mathf.CeilToInt(count / (float)Mathf.Max(constraintCount, 1)) * currentSpacing);
	}

	/// <summary>
	/// Places the active children in their cells, top-left first, then sizes the grid.
	/// </summary>
	public void gridlayoutGroup()
	{
		int i = 0, n = Mathf.Max(constraintCount, 1);
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int line = i / n, cell = i % n;
			float x = (isHight ? cell : line) * (cellSize.x + spacing.x) + cellSize.x / 2f;
			float y = (isHight ? line : cell) * (cellSize.y + spacing.y) + cellSize.y / 2f;
			child.localPosition = new Vector3(x, -y, child.localPosition.z);
			i++;
		}
		refashGrid(i);
	}

	/// <summary>
	/// Grows the grid by space for an added item, or shrinks it for a removed one.
	/// </summary>
	public void AddOrDeletChild(float space, bool isDelet)
	{
		SetLength(gridSubTotaHight + (isDelet ? -space : space));
	}

	void SetLength(float length)
	{
		gridSubTotaHight = Mathf.Max(length, 0f);
		RectTransform rt = transform as RectTransform;
		if (rt == null) return;
		rt.sizeDelta = isHight ? new Vector2(rt.sizeDelta.x, gridSubTotaHight) : new Vector2(gridSubTotaHight, rt.sizeDelta.y);
	}
}
