/*
 * Animates piles of coins for a payout. BuildStacks turns an amount into per-stack coin counts,
 * starts each stack, grows a glow sprite and sparkles, and times a ground-hit sound and an end
 * sound from the stacks' timings. CashOutStacks then sends every stack off, shrinks the glow,
 * stops the sparkles and can hide the panel. Most of the flow runs on Invoke timers, so each
 * CancelInvoke here clears all of them at once, pending sound and cash-out calls included.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class GeneralCoinStackManager : MonoBehaviour
{
	public AudioClip coinEndSound;

	public GeneralCoinStack[] coinStacks;

	public float defaultCoins;

	public int minAmt = 25;

	public int maxAmt = 600;

	public float stackVariance = 5f;

	/// <summary>
	/// Must be assigned, since SetCoinGlow and CashOutStacks use it without a null check.
	/// </summary>
	public ParticleSystem sparkles;

	public float particleStrength = 10f;

	public GameObject coinGlow;

	public GameObject buttonGlow;

	public UIPanel parentPanel;

	public bool disableParentPanelWhenFinished;

	public GameObject SendCoinReachedEventTo;

	/// <summary>
	/// Smallest cashOutDelay + fallTime over all stacks, set in BuildStacks; when the ground-hit
	/// sound starts.
	/// </summary>
	private float coinStackGroundHitDelay;

	/// <summary>
	/// Largest cashOutDelay + fallTime + 0.02 per coin - 0.2 over all stacks; when the sound is
	/// stopped.
	/// </summary>
	private float coinStackLastCoinDelay;

	/// <summary>
	/// Makes FirstCoinInAStackReachedDestination forward its event once per round; CashOutStacks
	/// clears it.
	/// </summary>
	private bool firstStackReachedDestination;

	private void Start()
	{
		// Builds a resting pile with no cash-out scheduled.
		if (this.defaultCoins > 0f)
		{
			this.BuildStacks(this.defaultCoins, 1.7f);
		}
	}

	private void Update()
	{
	}

	public void PlayStackAnimation(int amt)
	{
		UnityEngine.Debug.Log("play stack animation " + amt);
		this.BuildStacks(amt, 1f);
		// Scheduled after BuildStacks because BuildStacks cancels every pending Invoke; reversing
		// the order would drop the cash-out.
		base.Invoke("CashOutStacks", 1.2f);
	}

	public void CancelAutoCashOut()
	{
		base.StartCoroutine(this.CancelAutoCashOutDelayed());
	}

	private IEnumerator CancelAutoCashOutDelayed()
	{
		// Waiting one frame lets CancelInvoke also remove an Invoke scheduled later in the same
		// frame, such as the one in PlayStackAnimation; the sound timers are cancelled too.
		yield return null;
		base.CancelInvoke();
		yield break;
	}

	private void BuildStacks(float amt, float glowStrength)
	{
		base.CancelInvoke();
		float scale = 0.04f;
		amt *= scale;
		// The scale is applied before and after the minAmt floor: 1000 becomes 40, then 40 * 0.04
		// = 1.6, while any amount up to 625 ends at 25 * 0.04 = 1.
		amt = Mathf.Max(amt, this.minAmt) * scale;
		// A high start, so the first stack's timing replaces it in the minimum search below.
		this.coinStackGroundHitDelay = 320f;
		this.coinStackLastCoinDelay = 0f;
		for (int i = 0; i < this.coinStacks.Length; i++)
		{
			// Earlier stacks get more coins: with four stacks, amt 1.6 and stackVariance 5, the
			// counts are 8, 6, 4 and 2.
			float f = (float)(this.coinStacks.Length - i) / this.coinStacks.Length;
			int coins = (int)(amt * (f * this.stackVariance));
			if (coins > this.maxAmt)
			{
				// Integer Random.Range excludes its upper bound, so a capped stack ends between
				// maxAmt - 5 and maxAmt, making capped stacks differ slightly.
				coins = Mathf.Min(coins, this.maxAmt - UnityEngine.Random.Range(0, 6));
			}
			this.coinStacks[i].numberOfCoins = coins;
			if (this.coinStackGroundHitDelay > this.coinStacks[i].cashOutDelay + this.coinStacks[i].fallTime)
			{
				this.coinStackGroundHitDelay = this.coinStacks[i].cashOutDelay + this.coinStacks[i].fallTime;
			}
			if (this.coinStackLastCoinDelay < this.coinStacks[i].cashOutDelay + this.coinStacks[i].fallTime + 0.02f * coins - 0.2f)
			{
				this.coinStackLastCoinDelay = this.coinStacks[i].cashOutDelay + this.coinStacks[i].fallTime + 0.02f * coins - 0.2f;
			}
			this.coinStacks[i].Init();
		}
		this.SetCoinGlow(glowStrength);
		if (this.buttonGlow)
		{
			this.buttonGlow.SendMessage("GlowOn", SendMessageOptions.DontRequireReceiver);
		}
		// Sound timers are scheduled only with an AudioSource; stopping first keeps a previous
		// round's sound from running on.
		if (base.audio)
		{
			base.CancelInvoke();
			base.audio.Stop();
			base.Invoke("PlayGroundHitSound", this.coinStackGroundHitDelay);
			base.Invoke("StopSound", this.coinStackLastCoinDelay);
		}
	}

	public void BuildStacks1()
	{
		this.BuildStacks(400f, 0.5f);
	}

	public void BuildStacks2()
	{
		this.BuildStacks(700f, 1f);
	}

	public void BuildStacks3()
	{
		this.BuildStacks(1000f, 1.5f);
	}

	public void BuildStacks4()
	{
		this.BuildStacks(1500f, 1.7f);
	}

	public void BuildStacks5()
	{
		this.BuildStacks(2200f, 1.9f);
	}

	public void BuildStacks6()
	{
		this.BuildStacks(3500f, 2.4f);
	}

	public void BuildStacksPreset(int num)
	{
		// Only 1 to 6 match a BuildStacks method; the zero-delay Invoke runs it later rather than
		// inside this call.
		base.Invoke("BuildStacks" + num, 0f);
	}

	public void CashOutStacks()
	{
		// Largest flyTime + 0.25 across stacks, so the panel is hidden one second after the
		// slowest stack has flown.
		float longestFlyTime = 0f;
		for (int i = 0; i < this.coinStacks.Length; i++)
		{
			if (this.coinStacks[i].flyTime + 0.25f > longestFlyTime)
			{
				longestFlyTime = this.coinStacks[i].flyTime + 0.25f;
			}
			this.coinStacks[i].CashOut();
		}
		if (this.disableParentPanelWhenFinished)
		{
			UnityEngine.Debug.Log("Disable panel when finished - time: " + longestFlyTime + 4f);
			base.Invoke("DisableParentPanel", longestFlyTime + 1f);
		}
		if (this.coinGlow)
		{
			this.SetCoinGlow(0.001f);
		}
		// Stopped after SetCoinGlow, which itself restarts the sparkles.
		this.sparkles.Stop();
		// Cleared so the next round forwards its first-arrival event again.
		this.firstStackReachedDestination = false;
	}

	private void ClearStacks()
	{
		for (int i = 0; i < this.coinStacks.Length; i++)
		{
			this.coinStacks[i].Clear();
		}
		if (this.coinGlow)
		{
			this.SetCoinGlow(0.001f);
		}
	}

	/// <summary>
	/// Needs at least three stacks, as it reads coinStacks[2] and coinStacks[0]. The glow shrinks
	/// to nearly nothing, then scales to strength after 0.45 s while moving from 32 above stack 2's
	/// fall start to that height minus stack 0's offset plus strength * 15. Sparkle rate is
	/// strength * particleStrength, e.g. 1.7 * 10 = 17.
	/// </summary>
	private void SetCoinGlow(float strength)
	{
		if (this.coinGlow)
		{
			this.coinGlow.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
			TweenScale tweenScale = TweenScale.Begin(this.coinGlow, 0.8f, new Vector3(strength, strength, 1f));
			tweenScale.delay = 0.45f;
			Vector3 localPosition = this.coinGlow.transform.localPosition;
			localPosition.y = this.coinStacks[2].fallStartOffset.y + 32f;
			this.coinGlow.transform.localPosition = localPosition;
			TweenPosition tweenPosition = TweenPosition.Begin(this.coinGlow, this.coinStacks[2].fallTime + 0.3f, new Vector3(0f, this.coinGlow.transform.localPosition.y - this.coinStacks[0].fallStartOffset.y + strength * 15f, 0f));
			tweenPosition.method = UITweener.Method.EaseIn;
		}
		this.sparkles.emissionRate = strength * this.particleStrength;
		this.sparkles.Play();
	}

	private void DisableParentPanel()
	{
		if (this.parentPanel)
		{
			NGUITools.SetActive(this.parentPanel.gameObject, false);
		}
		else
		{
			// Without a parentPanel the direct parent object is hidden instead.
			NGUITools.SetActive(base.transform.parent.gameObject, false);
		}
	}

	private void PlayGroundHitSound()
	{
		base.audio.Play();
	}

	private void StopSound()
	{
		base.audio.Stop();
		// The end clip plays from a temporary source at this position, so the Stop above does not
		// cut it.
		AudioSource.PlayClipAtPoint(this.coinEndSound, base.transform.position);
	}

	private void FirstCoinInAStackReachedDestination()
	{
		if (!this.firstStackReachedDestination)
		{
			print("FirstCoinHasReachedDestination");
			this.firstStackReachedDestination = true;
			if (this.SendCoinReachedEventTo != null)
			{
				this.SendCoinReachedEventTo.SendMessage("FirstCoinHasReachedDestination");
			}
		}
	}

	/// <summary>
	/// Only changes the prefab reference on each stack; coins already created are not touched here.
	/// </summary>
	public void SetCoinPrefab(UISprite coinPrefab)
	{
		for (int i = 0; i < this.coinStacks.Length; i++)
		{
			this.coinStacks[i].coinPrefab = coinPrefab;
		}
	}
}
