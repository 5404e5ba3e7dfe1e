/*
 * Reuses a fixed pool of child cells under a GridLayoutGroup to show a list of any length inside a
 * ScrollRect. On enable or SetAmount, a coroutine waits one frame and turns off the layout group
 * and size fitter. It then records or restores each child's position and order, shrinks the
 * content when amount is below minAmount, and reports each child's index to
 * updateChildrenCallback. On every scroll event the content position is compared with the last
 * one. When an edge row or column has left the viewport, constraintCount children move to the
 * other end, the content grows or shrinks by one row, and those cells get new indexes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
[RequireComponent(typeof(ContentSizeFitter))]
public class InfinityGridLayoutGroupRank : MonoBehaviour
{
  /// <summary>
  /// Number of pooled cells the layout is built for; InitChildren reads children[0] to
  /// children[minAmount-1], so the object needs at least that many children.
  /// </summary>
  [SerializeField] private int minAmount;

  private RectTransform rectTransform;
  private GridLayoutGroup gridLayoutGroup;
  private ContentSizeFitter contentSizeFitter;
  private ScrollRect scrollRect;
  private Vector2 startPosition;
  private List<RectTransform> children = new List<RectTransform>();
  /// <summary>
  /// Data index shown by the last pooled cell; it starts at children.Count-1 after setup and moves
  /// by constraintCount for each recycled row.
  /// </summary>
  private int realIndex = -1;
  /// <summary>
  /// Total item count set through SetAmount; it is zero until then.
  /// </summary>
  private int amount;
  private int realIndexUp = -1;

  public delegate void UpdateChildrenCallbackDelegateRank(int index, Transform trans);

  /// <summary>
  /// Called with a data index and a cell whenever that cell has to show new content.
  /// </summary>
  public UpdateChildrenCallbackDelegateRank updateChildrenCallback;

  /// <summary>
  /// Snapshot of each child's original anchored position and sibling index, taken on the first init
  /// and used to undo all recycling when InitChildren runs again.
  /// </summary>
  Dictionary<Transform, Vector2> childsAnchoredPosition = new Dictionary<Transform, Vector2>();
  Dictionary<Transform, int> childsSiblingIndex = new Dictionary<Transform, int>();
  private bool hasInit;
  /// <summary>
  /// Content size and position from before any recycling, restored on re-init so that each
  /// SetAmount starts from the same layout.
  /// </summary>
  private Vector2 gridLayoutSize;
  private Vector2 gridLayoutPos;

  // Use this for initialization
  void Awake()
  {
  }

  /// <summary>
  /// Each enable reruns setup; the second and later runs take the restore branch.
  /// </summary>
  void OnEnable()
  {
    StartCoroutine(InitChildren());
  }

  // Use this for initialization
  void Start()
  {
  }

  int zhi;

  IEnumerator InitChildren()
  {
    // Waiting one frame lets the layout pass place the children before their positions are
    // recorded and the layout group is turned off.
    yield return 0;
    if (!hasInit)
    {
      rectTransform = GetComponent<RectTransform>();
      gridLayoutGroup = GetComponent<GridLayoutGroup>();
      // With the layout group and size fitter off, nothing else repositions or resizes the cells;
      // from here on this script places them by hand.
      gridLayoutGroup.enabled = false;
      contentSizeFitter = GetComponent<ContentSizeFitter>();
      contentSizeFitter.enabled = false;
      gridLayoutPos = rectTransform.anchoredPosition;
      gridLayoutSize = rectTransform.sizeDelta;
      // The ScrollRect must be on the grandparent; otherwise scrollRect is null and the next line
      // throws.
      scrollRect = transform.parent.parent.GetComponent<ScrollRect>();
      // The listener is added only on the first init, so running setup again does not stack
      // duplicate listeners.
      scrollRect.onValueChanged.AddListener((data) =>
      {
        ScrollCallback(data);
      });

      for (int i = 0; i < transform.childCount; i++)
      {
        var child = transform.GetChild(i);
        var childRect = child.GetComponent<RectTransform>();
        childsAnchoredPosition.Add(child, childRect.anchoredPosition);
        childsSiblingIndex.Add(child, child.GetSiblingIndex());
      }
    }
    else
    {
      rectTransform.anchoredPosition = gridLayoutPos;
      rectTransform.sizeDelta = gridLayoutSize;

      children.Clear();
      realIndex = -1;
      realIndexUp = -1;
      foreach (var s in childsSiblingIndex)
      {
        s.Key.SetSiblingIndex(s.Value);
      }

      for (int i = 0; i < transform.childCount; i++)
      {
        var child = transform.GetChild(i);
        var childRect = child.GetComponent<RectTransform>();
        if (childsAnchoredPosition.ContainsKey(child))
        {
          childRect.anchoredPosition = childsAnchoredPosition[child];
        }
        else
        {
          // A child added after the first init has no recorded position and stays where it is.
          Debug.LogError("childsAnchoredPosition no contain " + child.name);
        }
      }
    }

    // Every child is activated and numbered 0 to childCount-1 in sibling order, including indexes
    // past amount, which the next loop hides.
    for (int i = 0; i < transform.childCount; i++)
    {
      var child = transform.GetChild(i);
      child.gameObject.SetActive(true);

      children.Add(transform.GetChild(i).GetComponent<RectTransform>());
      UpdateChildrenCallback(children.Count - 1, transform.GetChild(i));
    }

    startPosition = rectTransform.anchoredPosition;
    // For example, 12 children give realIndex 11.
    realIndex = children.Count - 1;

    hasInit = true;

    // With minAmount 12 and amount 5, children 0 to 4 stay active and 5 to 11 are hidden.
    for (int i = 0; i < minAmount; i++)
    {
      children[i].gameObject.SetActive(i < amount);
    }

    if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
    {
      // Integer division counts only whole empty rows. With minAmount 12, amount 5 and 3 columns,
      // (12-5)/3 = 2, so the height shrinks by two cell heights plus spacing. A partly filled row
      // stays, and amount at or above minAmount changes nothing.
      var num = (minAmount - amount) / gridLayoutGroup.constraintCount;
      if (num > 0)
      {
        rectTransform.sizeDelta -= new Vector2(0,
          (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y) * num);
      }
    }
    else
    {
      // Any constraint other than FixedColumnCount is treated as a horizontal grid with
      // constraintCount rows, so width shrinks instead of height.
      var num = (minAmount - amount) / gridLayoutGroup.constraintCount;
      if (num > 0)
      {
        rectTransform.sizeDelta -= new Vector2(
          (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x) * num, 0);
      }
    }
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void ScrollCallback(Vector2 data)
  {
    UpdateChildren();
  }

  void UpdateChildren()
  {
    // If there are fewer children than the pool size, nothing is recycled.
    if (transform.childCount < minAmount)
    {
      return;
    }

    var position1 = rectTransform.anchoredPosition;

    if (gridLayoutGroup.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
    {
      var differenceValue = position1.y - startPosition.y;// 记录两次的y轴位置差, 判断滚动条滚动的方向，位置增加或者减少

      if (differenceValue > 0)// 如果位置向下，                
      {
        // Once the last data index is already shown, no more rows are pulled in, and only the
        // reference position is updated.
        if (realIndex >= amount - 1)
        {
          startPosition = position1;
          return;
        }
        // The first child's lower edge in world space is tested against the ScrollRect's origin;
        // at or above it, the top row has scrolled out of view.
        var bottomY = scrollRect.transform.TransformPoint(Vector3.zero).y;
        var abc = new Vector3(children[0].anchoredPosition.x, children[0].anchoredPosition.y - gridLayoutGroup.cellSize.y, 0);
        var localBottomY = transform.TransformPoint(abc).y;

        if (localBottomY >= bottomY)
        {
          // children is not rebuilt inside this loop, so children[Count-1] stays the old last cell
          // and every moved cell gets the same new row y while keeping its own x.
          for (int j = 0, imax = gridLayoutGroup.constraintCount;
            j < imax; // 因为列表式布局， 每次移动的列数的 gridLayoutGroup.constraintCount 个item，所以循环 gridLayoutGroup.constraintCount， 
            j++)
          {
            children[j].SetAsLastSibling();
            children[j].anchoredPosition = new Vector2(children[j].anchoredPosition.x,
              children[children.Count - 1].anchoredPosition.y - gridLayoutGroup.cellSize.y -
              gridLayoutGroup.spacing.y);

            // realIndex advances once per cell. With 3 columns and realIndex 11, the moved row
            // shows 12, 13 and 14, and any index past amount-1 hides its cell instead of filling
            // it.
            realIndex++;

            if (realIndex > amount - 1)
            {
              children[j].gameObject.SetActive(false);
            }
            else
            {
              UpdateChildrenCallback(realIndex, children[j]);
            }
          }
          // The content grows by one row so the scroll range reaches the recycled row.
          rectTransform.sizeDelta += new Vector2(0, gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);

          // children is rebuilt from sibling order so that index 0 is again the top cell and
          // Count-1 the bottom one.
          for (int s = 0; s < children.Count; s++)
          {
            children[s] = transform.GetChild(s).GetComponent<RectTransform>();
          }
        }
      }
      else // 如果位置向上，                
      {
        // While the initial cells are still in place (for example 11 + 1 <= 12), there is no
        // recycled row above to bring back.
        if (realIndex + 1 <= children.Count)
        {
          startPosition = position1;
          return;
        }
        var scrollTransform = scrollRect.GetComponent<RectTransform>();

        // This is a point one viewport height plus spacing below the ScrollRect's origin, in world
        // space. A last child lower than this means the bottom row has left the view and goes back
        // to the top.
        var topY = new Vector3(0, -scrollTransform.rect.height - gridLayoutGroup.spacing.y, 0);
        var localTopY = scrollRect.transform.TransformPoint(topY).y;
        var pos = new Vector3(children[children.Count - 1].anchoredPosition.x, children[children.Count - 1].anchoredPosition.y, 0);
        var worldFirstItemPosition = transform.TransformPoint(pos).y;
        if (worldFirstItemPosition < localTopY)
        {
          for (int j = 0, imax = gridLayoutGroup.constraintCount;
            j < imax; // 因为列表式布局， 每次移动的列数的 gridLayoutGroup.constraintCount 个item，所以循环 gridLayoutGroup.constraintCount， 
            j++)
          {
            children[children.Count - 1 - j].SetAsFirstSibling();
            children[children.Count - 1 - j].anchoredPosition = new Vector2(
              children[children.Count - 1 - j].anchoredPosition.x,
              children[0].anchoredPosition.y + gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
            // Reactivated because cells past amount may have been hidden on the way down.
            children[children.Count - 1 - j].gameObject.SetActive(true);

            // With 12 cells, 3 columns and realIndex 14, the moved cells get 2, 1 and 0 for j = 0,
            // 1 and 2: the row before the current first one, with the highest index in the last
            // column.
            UpdateChildrenCallback(realIndex - children.Count - j,
              children[children.Count - 1 - j]);
          }
          // realIndex drops by one row, from 14 to 11 in that example.
          realIndex -= gridLayoutGroup.constraintCount;
          rectTransform.sizeDelta -= new Vector2(0, gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);

          for (int s = 0; s < children.Count; s++)
          {
            children[s] = transform.GetChild(s).GetComponent<RectTransform>();
          }
        }
      }
    }
    else
    {
      var differenceValue = position1.x - startPosition.x;// 记录两次的x轴位置差, 判断滚动条滚动的方向，位置增加或者减少

      if (differenceValue < 0)// 如果位置向左，                
      {
        if (realIndex >= amount - 1)
        {
          startPosition = position1;
          return;
        }
        // Horizontal mirror of the downward case: when the first child's right edge is at or left
        // of the ScrollRect's origin, the leftmost column moves after the last one.
        var rightX = scrollRect.transform.TransformPoint(Vector3.zero).x;
        var pos = new Vector3(children[0].anchoredPosition.x + gridLayoutGroup.cellSize.x, children[0].anchoredPosition.y, 0);
        var localBottomY = transform.TransformPoint(pos).x;
        if (localBottomY <= rightX)
        {
          for (int j = 0, imax = gridLayoutGroup.constraintCount;
            j < imax; // 因为列表式布局， 每次移动的列数的 gridLayoutGroup.constraintCount 个item，所以循环 gridLayoutGroup.constraintCount个 ， 
            j++)
          {
            children[j].SetAsLastSibling();
            children[j].anchoredPosition = new Vector2(
              children[children.Count - 1].anchoredPosition.x + gridLayoutGroup.cellSize.x +
              gridLayoutGroup.spacing.x, children[j].anchoredPosition.y);

            realIndex++;

            if (realIndex > amount - 1)
            {
              children[j].gameObject.SetActive(false);
            }
            else
            {
              UpdateChildrenCallback(realIndex, children[j]);
            }
          }
          // The content widens by one column.
          rectTransform.sizeDelta += new Vector2(gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x, 0);

          for (int s = 0; s < children.Count; s++)
          {
            children[s] = transform.GetChild(s).GetComponent<RectTransform>();
          }
        }
      }
      else
      {
        if (realIndex + 1 <= children.Count)
        {
          startPosition = position1;
          return;
        }
        var scrollTransform = scrollRect.GetComponent<RectTransform>();

        // This is a point one viewport width plus spacing right of the ScrollRect's origin; a last
        // child at or beyond it has left the view on the right.
        var topY = new Vector3(scrollTransform.rect.width + gridLayoutGroup.spacing.x, 0, 0);
        var localTopY = scrollRect.transform.TransformPoint(topY).x;
        var pos = new Vector3(children[children.Count - 1].anchoredPosition.x, children[children.Count - 1].anchoredPosition.y, 0);

        var worldFirstItemPosition = transform.TransformPoint(pos).x;
        if (worldFirstItemPosition >= localTopY)
        {
          for (int j = 0, imax = gridLayoutGroup.constraintCount;
            j < imax; // 因为列表式布局， 每次移动的列数的 gridLayoutGroup.constraintCount 个item，所以循环 gridLayoutGroup.constraintCount，
            j++)
          {
            children[children.Count - 1 - j].SetAsFirstSibling();
            children[children.Count - 1 - j].anchoredPosition = new Vector2(
              children[0].anchoredPosition.x - gridLayoutGroup.cellSize.x - gridLayoutGroup.spacing.x,
              children[children.Count - 1 - j].anchoredPosition.y);
            children[children.Count - 1 - j].gameObject.SetActive(true);

            // Uses the same index rule as the vertical branch, realIndex - Count - j.
            UpdateChildrenCallback(realIndex - children.Count - j,
              children[children.Count - 1 - j]);
          }
          rectTransform.sizeDelta -= new Vector2(gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x, 0);

          for (int s = 0; s < children.Count; s++)
          {
            children[s] = transform.GetChild(s).GetComponent<RectTransform>();
          }
          // The rebuild above does not read realIndex, so lowering it after the rebuild gives the
          // same result as the vertical branch.
          realIndex -= gridLayoutGroup.constraintCount;
        }
      }
    }

    // Stored on every path that reaches here, so the next scroll event measures direction against
    // this position.
    startPosition = position1; // 记录一次位置
  }

  /// <summary>
  /// With no listener, cells are still moved but their content is not refreshed.
  /// </summary>
  void UpdateChildrenCallback(int index, Transform trans)
  {
    if (updateChildrenCallback != null)
    {
      updateChildrenCallback(index, trans);
    }
  }

  /// <summary>
  /// Because InitChildren waits a frame, the new amount is applied on the next frame.
  /// </summary>
  public void SetAmount(int count)
  {
    amount = count;
    StartCoroutine(InitChildren());
  }
}
