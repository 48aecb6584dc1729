using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A seat's cards: line1Pokers, and line2Pokers once a split has made two hands; each card is a pokersPrefab/poker_&lt;id&gt;
/// clone laid out in a row (the second line below the first). pointLabels show each line's value.
/// </summary>
public class BJGamePokersSet : MonoBehaviour
{
	public ArrayList line1Pokers = new ArrayList(), line2Pokers = new ArrayList();
	public Text[] pointLabels;
	const float cardGap = 29f, lineGap = 60f;

	public ArrayList line(int index) { return index == 0 ? line1Pokers : line2Pokers; }

	public void addPoker(int index, string id)
	{
		GameObject card = FPanelHelper.CloneObj(transform, "pokersPrefab/poker_" + id);
		ArrayList cards = line(index);
		card.transform.localPosition = new Vector3(cards.Count * cardGap, -index * lineGap, 0);
		cards.Add(card);
	}

	public void setPokers(int index, ArrayList ids)
	{
		foreach (GameObject card in line(index)) Destroy(card);
		line(index).Clear();
		foreach (object id in ids) addPoker(index, (string)id);
	}

	public void setPoint(int index, int point)
	{
		if (pointLabels != null && index < pointLabels.Length) pointLabels[index].text = point > 0 ? point.ToString() : string.Empty;
	}

	public void clear()
	{
		setPokers(0, new ArrayList());
		setPokers(1, new ArrayList());
		setPoint(0, 0);
		setPoint(1, 0);
	}
}
