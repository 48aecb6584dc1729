/*
 * Animates one betting chip around a blackjack table using tweens. bet, Bossbet or stayAt store
 * the seat index the chip belongs to in fromIndex. back and bossBackSelf later read it to send the
 * chip home, while toBanker sends it to the index-0 bet spot. Each of these return moves ends by
 * calling clean, which destroys the chip's GameObject.
 */
using System;
using UnityEngine;

public class BJGameChip : MonoBehaviour
{
	/// <summary>
	/// The seat the chip is tied to. It stays -1 until bet, Bossbet or stayAt sets it, so back and
	/// bossBackSelf need one of those called first.
	/// </summary>
	public int fromIndex = -1;

	private Vector3 fromPos = Vector3.zero;

	public void bet(int coinIndex, int toIndex)
	{
		fromIndex = toIndex;
		// Each call adds a new TweenPosition component rather than reusing an existing one.
		TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
		tweenPosition.duration = 0.4f;
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = BJGameConfigs.getSeatPos(toIndex);
		tweenPosition.from.z = 0f;
		Vector3 betPos = BJGameConfigs.getBetPos(toIndex);
		// The target is jittered inside a box of ±betWidth by ±betHeight around the bet spot, so
		// that chips in a pile spread out. With betPos.x 100 and betWidth 10, x lands anywhere
		// from 90 to 110.
		tweenPosition.to = new Vector3(betPos.x + UnityEngine.Random.Range(0f - BJGameConfigs.betWidth, BJGameConfigs.betWidth), betPos.y + UnityEngine.Random.Range(0f - BJGameConfigs.betHeight, BJGameConfigs.betHeight), betPos.z);
		tweenPosition.enabled = true;
		fromPos = base.gameObject.transform.localPosition;
	}

	public void Bossbet(int coinIndex, int toIndex)
	{
		fromIndex = toIndex;
	}

	public void stayAt(int coinIndex, int toIndex)
	{
		fromIndex = toIndex;
		Vector3 betPos = BJGameConfigs.getBetPos(toIndex);
		betPos.z = 0f;
		base.gameObject.transform.localPosition = new Vector3(betPos.x + UnityEngine.Random.Range(0f - BJGameConfigs.betWidth, BJGameConfigs.betWidth), betPos.y + UnityEngine.Random.Range(0f - BJGameConfigs.betHeight, BJGameConfigs.betHeight), betPos.z);
	}

	public void toBanker()
	{
		TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
		tweenPosition.duration = 0.4f;
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = base.gameObject.transform.localPosition;
		tweenPosition.from.z = 0f;
		tweenPosition.to = BJGameConfigs.getBetPos(0);
		tweenPosition.to.z = 0f;
		// The finish callback is found by this method-name string on eventReceiver, so renaming
		// clean would silently break it.
		tweenPosition.callWhenFinished = "clean";
		tweenPosition.eventReceiver = base.gameObject;
		tweenPosition.enabled = true;
	}

	public void back()
	{
		TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
		tweenPosition.duration = 0.4f;
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = base.gameObject.transform.localPosition;
		tweenPosition.from.z = 0f;
		tweenPosition.to = BJGameConfigs.getSeatPos(fromIndex);
		tweenPosition.to.z = 0f;
		tweenPosition.callWhenFinished = "clean";
		tweenPosition.eventReceiver = base.gameObject;
		tweenPosition.enabled = true;
	}

	public void bossBackSelf()
	{
		TweenPosition tweenPosition = base.gameObject.AddComponent<TweenPosition>();
		tweenPosition.duration = 0.5f;
		tweenPosition.method = UITweener.Method.EaseOut;
		tweenPosition.from = BJGameConfigs.getBetPos(0);
		tweenPosition.from.z = 0f;
		tweenPosition.to = BJGameConfigs.getBetPos(fromIndex);
		tweenPosition.to.z = 0f;
		tweenPosition.onFinished = delegate
		{
			// Once the first leg reaches this seat's bet spot, the chip waits, then a 0.4-second
			// tween carries it to the seat and destroys it.
			FrameDelayCall.Add(delegate
			{
				// The catch keeps a chip that has gone away during the wait from raising an error.
				// The failure is only logged.
				try
				{
					TweenPosition.Begin(base.gameObject, 0.4f, BJGameConfigs.getSeatPos(fromIndex)).onFinished = delegate
					{
						clean();
					};
				}
				catch
				{
					Debug.Log("该物体一杯删除");
				}
			}, 60, null, false, false);
		};
		tweenPosition.eventReceiver = base.gameObject;
		tweenPosition.enabled = true;
	}

	public void clean()
	{
		// The extra 0.4 seconds of delay comes on top of any tween that has already finished.
		UnityEngine.Object.Destroy(base.gameObject, 0.4f);
	}
}
