using UnityEngine;

/// <summary>A card on the table (a pokersPrefab/poker_&lt;pokerID&gt; view): pokerID is suit digit + rank ("1".."9", T, J, Q, K; 1 the ace).</summary>
public class BJGamePoker : MonoBehaviour
{
	public string pokerID;
}
