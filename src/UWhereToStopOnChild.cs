/*
 * Snaps a draggable grid to StopPositionY, but only while its children do not fill the clip
 * height. Recenter finds the parent UIDraggablePanel on first use and routes its drag-finished
 * callback to OnDragFinished. OnDragFinished recomputes whether snapping applies and then
 * recenters. SpringPanel animates the move.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center On Child")]
public class UWhereToStopOnChild : MonoBehaviour
{
    public float StopPositionY;

    /// <summary>
    /// True while fewer children exist than rows fit in the clip height.
    /// </summary>
    private bool isStopPosY;

    private GameObject mCenteredObject;

    private UIDraggablePanel mDrag;

    public GameObject centeredObject => mCenteredObject;

    public void setOpsitionState()
    {
        UIGrid grid = base.gameObject.GetComponent<UIGrid>();
        float clipHeight = base.transform.parent.GetComponent<UIPanel>().clipRange.w;
        // Rows that fit the clip, rounded up. For example, clip height 300 and cell height 80 give
        // ceil(3.75) = 4, so three children enable snapping and four do not.
        int maxChildren = (int)System.Math.Ceiling(clipHeight / grid.cellHeight);
        Debug.LogWarning("maxChidren=" + maxChildren + "grid.transform.GetChildCount()=" + grid.transform.GetChildCount());
        if (maxChildren > grid.transform.GetChildCount())
        {
            isStopPosY = true;
        }
        else
        {
            isStopPosY = false;
        }
    }

    private void OnEnable()
    {
        Recenter();
    }

    public void OnDragFinished()
    {
        setOpsitionState();
        if (base.enabled && isStopPosY)
        {
            Recenter();
        }
    }

    public void Recenter()
    {
        if (mDrag == null)
        {
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(base.gameObject);
            if (mDrag == null)
            {
                Debug.LogWarning(GetType().ToString() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                base.enabled = false;
                return;
            }
            // Hooked here, so drag-finished reports only reach this component after the first
            // Recenter, which OnEnable triggers.
            mDrag.onDragFinished = OnDragFinished;
        }
        if (mDrag.panel == null)
        {
            return;
        }
        Vector4 clipRange = mDrag.panel.clipRange;
        Transform cachedTransform = mDrag.panel.cachedTransform;
        Vector3 localPosition = cachedTransform.localPosition;
        localPosition.x += clipRange.x;
        localPosition.y += clipRange.y;
        localPosition = cachedTransform.parent.TransformPoint(localPosition);
        localPosition = new Vector3(0f, StopPositionY, 0f);
        // Shifts the target against the remaining momentum, then clears the momentum so the spring
        // takes over.
        Vector3 pickingPoint = localPosition - mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
        mDrag.currentMomentum = Vector3.zero;
        float min = float.MaxValue;
        Transform closest = null;
        Transform trans = base.transform;
        int i = 0;
        // childLimit is 1 with at least one child and 0 otherwise, so only the first child can be
        // picked.
        int childLimit = (trans.childCount >= 1) ? 1 : 0;
        while (i < childLimit)
        {
            Transform child = trans.GetChild(i);
            float sqrDist = Vector3.SqrMagnitude(child.position - pickingPoint);
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = child;
            }
            i++;
        }
        if (closest != null)
        {
            mCenteredObject = closest.gameObject;
            Vector3 closestPoint = cachedTransform.InverseTransformPoint(closest.position);
            Vector3 centerPoint = cachedTransform.InverseTransformPoint(localPosition);
            Vector3 offset = closestPoint - centerPoint;
            // Axes the drag panel cannot move along (scale 0) get no offset.
            if (mDrag.scale.x == 0f)
            {
                offset.x = 0f;
            }
            if (mDrag.scale.y == 0f)
            {
                offset.y = 0f;
            }
            if (mDrag.scale.z == 0f)
            {
                offset.z = 0f;
            }
            SpringPanel.Begin(mDrag.gameObject, cachedTransform.localPosition - offset, 8f);
            return;
        }
        mCenteredObject = null;
    }
}
