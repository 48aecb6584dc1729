using UnityEngine;
using UnityEngine.UI;

/// <summary>The bet being made: the chip chosen (the room's least bet until one is chosen); the bet button sends it.</summary>
public class BJGameBetController : MonoBehaviour
{
	public static BJGameBetController intance;
	public long betValue;
	public Text valueLabel;

	void Awake() { intance = this; }

	public void selectChip(long coin)
	{
		betValue = coin;
		if (valueLabel != null) valueLabel.text = NumberUtil.formatAddDou(coin.ToString());
	}

	public void clickedBetButton()
	{
		BJGameSelfManager.instance.betButtonClicked(betValue);
	}
}
