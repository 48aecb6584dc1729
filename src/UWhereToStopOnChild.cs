using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center On Child")]
public class UWhereToStopOnChild : MonoBehaviour
{
    public float StopPositionY;

    private bool isStopPosY;

    private GameObject mCenteredObject;

    private UIDraggablePanel mDrag;

    public GameObject centeredObject => mCenteredObject;

    public void setOpsitionState()
    {
        UIGrid component = base.gameObject.GetComponent<UIGrid>();
        float w = base.transform.parent.GetComponent<UIPanel>().clipRange.w;
        // Rows that fit in the clip. Example: clip height 300 and cell height 80 give ceil(3.75) =
        // 4, so snapping runs only with 3 or fewer children.
        int num = (int)System.Math.Ceiling(w / component.cellHeight);
        Debug.LogWarning("maxChidren=" + num + "grid.transform.GetChildCount()=" + component.transform.GetChildCount());
        if (num > component.transform.GetChildCount())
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
            // Without a UIDraggablePanel among the parents, the component disables itself.
            mDrag = NGUITools.FindInParents<UIDraggablePanel>(base.gameObject);
            if (mDrag == null)
            {
                Debug.LogWarning(GetType().ToString() + " requires " + typeof(UIDraggablePanel) + " on a parent object in order to work", this);
                base.enabled = false;
                return;
            }
            // Hooked once, when the panel is first found, so later drags call back here.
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
        // Shifts the target against the leftover momentum before the momentum is cleared.
        Vector3 b = localPosition - mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
        mDrag.currentMomentum = Vector3.zero;
        float num = float.MaxValue;
        Transform transform = null;
        Transform transform2 = base.transform;
        int num2 = 0;
        // At most one child is checked, so the snap target is always child 0 when any child
        // exists.
        int num3 = (transform2.childCount >= 1) ? 1 : 0;
        while (num2 < num3)
        {
            Transform transform3 = transform2.GetChild(num2);
            float num4 = Vector3.SqrMagnitude(transform3.position - b);
            if (num4 < num)
            {
                num = num4;
                transform = transform3;
            }
            num2++;
        }
        if (transform != null)
        {
            mCenteredObject = transform.gameObject;
            Vector3 b2 = cachedTransform.InverseTransformPoint(transform.position);
            Vector3 b3 = cachedTransform.InverseTransformPoint(localPosition);
            Vector3 b4 = b2 - b3;
            // A zero drag scale on an axis locks that axis, so no offset is applied along it.
            if (mDrag.scale.x == 0f)
            {
                b4.x = 0f;
            }
            if (mDrag.scale.y == 0f)
            {
                b4.y = 0f;
            }
            if (mDrag.scale.z == 0f)
            {
                b4.z = 0f;
            }
            SpringPanel.Begin(mDrag.gameObject, cachedTransform.localPosition - b4, 8f);
            return;
        }
        // No children clears the centred object.
        mCenteredObject = null;
    }
}
