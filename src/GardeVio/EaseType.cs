namespace GardeVio
{
    /// <summary>
    /// The ease curves offered to Lua, numbered as DOTween's Ease so the one casts to the other
    /// (0 Unset, 1 Linear, then In/Out/InOut of each curve).
    /// </summary>
    public enum EaseType
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }
}
