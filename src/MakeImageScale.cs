/*
 * Resizes one target on the same object to screen-derived dimensions. It reads a 2D size from the
 * first flagged target present, in priority order: panel clip range, box collider, system-font
 * label limits, label line settings, and otherwise the transform's local scale. It reshapes that
 * size per the chosen Style, applies FixSizeRatio and then FixSize, and writes it back to the same
 * target. Awake runs the pass immediately; in the editor it repeats every frame, while in play
 * mode it disables itself after its second pass unless Style is None.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MakeImageScale : MonoBehaviour {
    public enum Style {
        None,
        Horizontal,
        Vertical,
        Both,
        KeepRatioMaxHeight,
        KeepRatioMaxWidth,
        FillKeepingRatio,
        FitInternalKeepingRatio
    };

    public enum Side {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center
    }

    /// <summary>
    /// Selects the reshaping rule in Update; None, or any unlisted value, returns before anything
    /// is written and also before the play-mode counter, so such a component stays enabled.
    /// </summary>
    public Style style;

    static private UIRoot mRoot;

    public bool SetUIPanel;

    public bool SetCollider;

    public bool SetSysLabel;

    public bool SetUILabel;

    /// <summary>
    /// Only used when the box collider is the target: the collider center is offset so the chosen
    /// edge or corner stays at the object's origin, while Center leaves the offset at zero.
    /// </summary>
    public Side side = Side.Center;

    /// <summary>
    /// Target box for FillKeepingRatio and FitInternalKeepingRatio, which compare the size's aspect
    /// ratio against MaxSize.x / MaxSize.y.
    /// </summary>
    public Vector2 MaxSize = Vector2.zero;

    /// <summary>
    /// Subtracted from both axes after FixSizeRatio is applied, e.g. width 1282 with ratio 0.5 and
    /// FixSize 10 gives 641 - 10 = 631.
    /// </summary>
    public Vector2 FixSize = new Vector2(0, 0);
    
    public Vector2 FixSizeRatio = new Vector2(1, 1);

    /// <summary>
    /// Counts passes in play mode only; the call from Awake counts as the first.
    /// </summary>
    int runOnceCount;
    
	void Awake ()
    {
        // Runs a full pass at once so the target already has its new size when Awake returns.
        Update();
    }

    void Start()
    {
        
    }

    void Update()
    {
        // The size is read from the same target that is written at the end; this branch order must
        // match the write-back order, or a value read from one target would be written to another.
        Vector3 scale = Vector3.zero;


        if (SetUIPanel == true && GetComponent<UIPanel>() != null)
        {
            scale.x = GetComponent<UIPanel>().clipRange.z;
            scale.y = GetComponent<UIPanel>().clipRange.w;
        }
        else if (SetCollider == true && GetComponent<BoxCollider>() != null)
        {
            scale = GetComponent<BoxCollider>().size;
        }
        else if (SetSysLabel == true && GetComponent<UISysFontLabel>() != null)
        {
            scale.x = GetComponent<UISysFontLabel>().MaxWidthPixels;
            scale.y = GetComponent<UISysFontLabel>().MaxHeightPixels;
        }
		else if (SetUILabel == true && GetComponent<UILabel>() != null)
		{
			scale.x = GetComponent<UILabel>().lineWidth;
			// Height is held as line count times the object's y scale; the write-back divides by
			// the same scale, so an unchanged value returns the same line count.
			scale.y = GetComponent<UILabel>().maxLineCount * transform.localScale.y;
		}
        else
        {
            scale = transform.localScale;
        }

        float scrH = FPanelHelper.scrH();
        float scrW = FPanelHelper.scrW();

        switch (style)
        {
            default:
            case Style.None:
                return;
            case Style.Horizontal:
                scale.x = scrW + 2;//SpringPanel 一个像素+两个像素保证拖动边缘没有黑屏                
                if (SetCollider == true && GetComponent<BoxCollider>() != null)
                {
                    // A BoxCollider's size is multiplied by the transform's scale, so dividing
                    // here makes the scaled collider span scrW + 2.
                    scale.x = scale.x / transform.localScale.x;
                }
                break;
            case Style.Both:
                scale.x = scrW + 2; scale.y = scrH;
                if (SetCollider == true && GetComponent<BoxCollider>() != null)
                {
                    scale.x = scale.x / transform.localScale.x;
                    scale.y = scale.y / transform.localScale.y;
                }
                break;
            case Style.Vertical:
                scale.y = scrH + 2;               
                if (SetCollider == true && GetComponent<BoxCollider>() != null)
                {
                    scale.y = scale.y / transform.localScale.y;
                }
                break;
            case Style.KeepRatioMaxHeight:
                // Width follows the aspect ratio, e.g. 200x100 with scrH 640 becomes 1280x640.
                scale.x = (scale.x) / (scale.y) * (scrH);
                scale.y = scrH;
                if (SetCollider == true && GetComponent<BoxCollider>() != null)
                {                    
                    scale.x = scale.x / transform.localScale.x;
                    scale.y = scale.y / transform.localScale.y;
                }
                break;
            case Style.KeepRatioMaxWidth:
                scale.y = (scale.y) / (scale.x) * (scrW);
                scale.x = scrW;
                if (SetCollider == true && GetComponent<BoxCollider>() != null)
                {
                    scale.x = scale.x / transform.localScale.x;
                    scale.y = scale.y / transform.localScale.y;
                }
                break;
            case Style.FillKeepingRatio:
                // Matches whichever axis leaves the result covering MaxSize, e.g. 200x100 into
                // 300x300: 2 > 1, so it becomes 600x300.
                if ((scale.x / scale.y) > (MaxSize.x / MaxSize.y))
                {
                    scale.x = scale.x / scale.y * MaxSize.y;
                    scale.y = MaxSize.y;
                }
                else
                {
                    scale.y = scale.y / scale.x * MaxSize.x;
                    scale.x = MaxSize.x;
                }
                break;
            case Style.FitInternalKeepingRatio:
                // The opposite comparison keeps the result inside MaxSize, e.g. 200x100 into
                // 300x300: 2 < 1 fails, so it becomes 300x150.
                if ((scale.x / scale.y) < (MaxSize.x / MaxSize.y))
                {
                    scale.x = scale.x / scale.y * MaxSize.y;
                    scale.y = MaxSize.y;

                    if (SetCollider == true && GetComponent<BoxCollider>() != null)
                    {
                        scale.x = scale.x / transform.localScale.x;
                        scale.y = scale.y / transform.localScale.y;
                    }
                }
                else
                {
                    scale.y = scale.y / scale.x * MaxSize.x;
                    scale.x = MaxSize.x;

                    if (SetCollider == true && GetComponent<BoxCollider>() != null)
                    {
                        scale.x = scale.x / transform.localScale.x;
                        scale.y = scale.y / transform.localScale.y;
                    }
                }
                break;
        }


        // The ratio is applied before the fixed offset, so FixSize is not scaled by it.
        scale.x = scale.x * FixSizeRatio.x;
        scale.y = scale.y * FixSizeRatio.y;

        scale.x -= FixSize.x;
        scale.y -= FixSize.y;


        if (SetUIPanel == true && GetComponent<UIPanel>() != null)
        {
            Vector4 clp = GetComponent<UIPanel>().clipRange;
            clp.z = scale.x;
            clp.w = scale.y;

            GetComponent<UIPanel>().clipRange = clp;
        }
        else if (SetCollider == true && GetComponent<BoxCollider>() != null)
        {
            Vector3 center = Vector3.zero;
            // Left sides move the center right by half the width so the left edge sits at the
            // origin; right sides mirror this, and the vertical checks below do the same for top
            // and bottom.
            if (side == Side.Left || side == Side.TopLeft || side == Side.BottomLeft)
            {
                center.x = scale.x / 2;

            }
            else if (side == Side.Right || side == Side.TopRight || side == Side.BottomRight)
            {
                center.x = -scale.x / 2;

            }

            if (side == Side.Top || side == Side.TopLeft || side == Side.TopRight)
            {
                center.y = -scale.y / 2;

            }
            else if (side == Side.Bottom || side == Side.BottomLeft || side == Side.BottomRight)
            {
                center.y = scale.y / 2;
            }

            GetComponent<BoxCollider>().size = scale;
            GetComponent<BoxCollider>().center = center;
        }
        else if (SetSysLabel == true && GetComponent<UISysFontLabel>() != null)
        {
            // Pixel limits are floored, e.g. 631.9 becomes 631.
            GetComponent<UISysFontLabel>().MaxWidthPixels = Mathf.FloorToInt(scale.x);
            GetComponent<UISysFontLabel>().MaxHeightPixels = Mathf.FloorToInt(scale.y);
        }
		else if (SetUILabel == true && GetComponent<UILabel>() != null)
		{
			GetComponent<UILabel>().lineWidth = Mathf.FloorToInt(scale.x);
			GetComponent<UILabel>().maxLineCount = Mathf.FloorToInt(scale.y / transform.localScale.y);
		}
        else
        {
            transform.localScale = scale;
        }

		if (Application.isPlaying == true) 
		{
			// With Awake's pass counted first, the component disables itself after the first
			// frame's Update; in edit mode it keeps running every frame.
			if (++runOnceCount == 2)
				this.enabled = false;
		}
    }
}
