// The loading screen's part for the games that Lua runs (baccarat, roulette; from LoadLevelAsyncScene): their Lua side
// loads them, so it holds nothing; LoadLevelAsyncScene turns it on for them and off for blackjack.
using UnityEngine;

public class LoadingData : MonoBehaviour
{
}
