/*
 * Numbers distribution platforms with explicit values 0 to 17, 0 meaning undefined, so each value
 * stays fixed if members are reordered or added.
 */
using UnityEngine;

public enum PlatformType
{
    PLATFORM_UNDEFINE = 0,
    PLATFORM_GOOGLE = 1,
    PLATFORM_BAIDU = 2,
    PLATFORM_91_GAME = 3,
    PLATFORM_ANDROID_MK = 4,
    PLATFORM_QIHOO_360 = 5,
    PLATFORM_TENCENT = 6,
    PLATFORM_CHINA_MM = 7,
    PLATFORM_MMY = 8,
    PLATFORM_ANZHI = 9,
    PLATFORM_YINGYH = 10,
    PLATFORM_JIFENG = 11,
    PLATFORM_MEIZU = 12,
    PLATFORM_DANGLE = 13,
    PLATFORM_PP = 14,
    PLATFORM_VIVO = 15,
    PLATFORM_OPPO = 16,
    PLATFORM_YIYH = 17,
}
