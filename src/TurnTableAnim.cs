using DG.Tweening;
using UnityEngine;

/// <summary>
/// One chip or gem of the lucky wheel's prize burst (views TurnTableItemPrefabs/ChipAnimation and
/// stoneAnimation). TurnTable spawns it at the wheel's centre with scale zero: it pops out to a
/// random spot, and the last pieces then fly to the player's counter (stoneAnim).
/// </summary>
public class TurnTableAnim : MonoBehaviour
{
    public float spread = 150f;

    public float duration = 0.3f;

    public void Chip_Anim()
    {
        PopOut();
    }

    public void Stone_Anim()
    {
        PopOut();
    }

    private void PopOut()
    {
        transform.localPosition = Vector3.zero;
        transform.DOScale(Vector3.one, duration);
        transform.DOLocalMove(new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0f), duration);
    }

    public void stoneAnim(Vector3 endPos)
    {
        transform.DOLocalMove(endPos, duration * 2f);
        transform.DOScale(Vector3.one * 0.5f, duration * 2f);
    }
}
