/*
 * Every fifth frame keeps a price label's decorations aligned with it. For an old price it sizes
 * the strike line from the label's scale, and it places the currency object just left of the
 * label.
 */
using UnityEngine;

public class FPPriceOldDr : MonoBehaviour
{
    public enum PriceType
    {
        oldPrice,
        newPrice
    }

    public GameObject Currency;

    public PriceType priceType;

    public GameObject redLineObj;

    private void Awake()
    {
    }

    private void Update()
    {
        if (Time.frameCount % 5 != 0)
        {
            return;
        }
        if (priceType == PriceType.oldPrice)
        {
            redLineObj.transform.localScale = new Vector3(base.transform.localScale.x + 10f, 3f, base.transform.localScale.z - 5f);
        }
        if (Currency != null)
        {
            float labelX = base.transform.localPosition.x;
            float labelWidth = base.transform.localScale.x;
            float currencyWidth = Currency.transform.localScale.x;
            // Places the currency's center half its width plus a 2-unit gap left of the label's
            // left edge. For example, a label at x 100 with width 40 and a currency 20 wide gives
            // 100 - 20 - 10 - 2 = 68.
            float currencyX = labelX - labelWidth / 2f - currencyWidth / 2f - 2f;
            Currency.transform.localPosition = new Vector3(currencyX, base.transform.localPosition.y, base.transform.localPosition.z);
        }
    }

    private void OnEnable()
    {
    }
}
