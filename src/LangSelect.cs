/*
 * Picks a language-specific hall atlas for this sliced sprite in Start, based on
 * LangPack.defaultLang. Four languages have their own atlas under Resources/LanguageAltas. Any
 * other language keeps the atlas the sprite already had.
 */
using UnityEngine;

public class LangSelect : MonoBehaviour
{
    private UISlicedSprite tempSlicedSprite;

    private void Start()
    {
        // This object must carry a UISlicedSprite; the atlas is read only once, so a later
        // language change does not swap it.
        tempSlicedSprite = transform.GetComponent<UISlicedSprite>();

        if (LangPack.defaultLang == LangPack.Lang_en_UK)
        {
            tempSlicedSprite.atlas = Resources.Load("LanguageAltas/hallSceneAtlas_UK", typeof(UIAtlas)) as UIAtlas;
        }
        else if (LangPack.defaultLang == LangPack.Lang_en_US)
        {
            tempSlicedSprite.atlas = Resources.Load("LanguageAltas/hallSceneAtlas_US", typeof(UIAtlas)) as UIAtlas;
        }
        else if (LangPack.defaultLang == LangPack.Lang_fr_FR)
        {
            tempSlicedSprite.atlas = Resources.Load("LanguageAltas/hallSceneAtlas_FR", typeof(UIAtlas)) as UIAtlas;
        }
        else if (LangPack.defaultLang == LangPack.Lang_ja_JP)
        {
            tempSlicedSprite.atlas = Resources.Load("LanguageAltas/hallSceneAtlas_JP", typeof(UIAtlas)) as UIAtlas;
        }
    }

    private void Update()
    {

    }
}
