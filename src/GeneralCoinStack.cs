/*
 * Builds an animated stack of coin sprites. Init replaces earlier coins with numberOfCoins new
 * children, starts each one above its final slot and tweens it down so the stack lands bottom up.
 * CashOut flies every coin to cashOutTarget with staggered delays, topmost coin first, and needs
 * the stack to be ready, which Init sets and CashOut clears. PlayEffect plays the particle and
 * tells the parent only on its first call after each cash-out. Bonus stacks rebuild themselves
 * when the collect-bonus notification arrives.
 */
using UnityEngine;
using System.Collections;

public class GeneralCoinStack : MonoBehaviour {
    public int numberOfCoins = 15;
    public int baseDepth = 16;
    public float coinSpacing = 8.0f;
    public float CashOutSpeed = 5.0f;
    public float cashOutDelay = 0.0f;
    public float flyTime = 0.8f;
    public float fallTime = 1.0f;
    public float fallInterval = 0.05f;
    public Vector3 fallStartOffset = new Vector3(0,400.0f,0.0f); //we assume the stack is starts at 0,0 and will be aded to that
    public iTween.EaseType fallInTweenType;
    public int randomX = 3;
    public bool theseAreBonusCoins = false;

    [System.NonSerialized]
    public UISprite[] coins;
    public UISprite coinPrefab;
    public Transform cashOutTarget;
    public ParticleSystem coinCollectedParticle;

    //Color to be changed for each coin if true.
    public bool chipColorChange = false;
    private int chipColorIndex;

    private float fallIntervalTime;
    private bool ready;
    private bool cashOutASAP;
    private bool firstCoinReachedDestination;
    private GeneralCoinStackManager GCS;

    void Start() {
        // Only bonus stacks subscribe, so only they rebuild on that notification.
        if (theseAreBonusCoins) NotificationCenter.DefaultCenter.AddObserver(this, "OnCollectBonusReady");

        GCS = NGUITools.FindInParents<GeneralCoinStackManager>(gameObject);
    }

    public void Init() {
        cashOutASAP = false;

        // Destroys coins from any earlier Init, so repeated calls such as each bonus notification
        // do not pile up sprites.
        if (coins != null && coins.Length > 0) {
            for (int i = 0; i < coins.Length; i++) {
                if (coins[i] != null ) {
                    NGUITools.Destroy(coins[i].gameObject);
                }
            }
        }

        coins = new UISprite[numberOfCoins];

        //Random chip color that will be applied to all of them.
        if (chipColorChange) {
            // The int overload of Range excludes its upper bound, so the index is 0 to 5, matching
            // the six colors ChangeFlatChipColor knows.
            chipColorIndex = UnityEngine.Random.Range(0, 6);
        }

        for (int i = 0; i < numberOfCoins; i++) {
            GameObject coin = NGUITools.AddChild(gameObject, coinPrefab.gameObject);
            coin.transform.localScale = coinPrefab.transform.localScale;
            coins[i] = coin.GetComponent<UISprite>();
            coins[i].MakePixelPerfect();
            // Depth rises with i, so each higher coin draws over the ones below it.
            coins[i].depth = baseDepth + i;
            
            // Spreads fallInterval across the whole stack: with the defaults, 0.05 / 15 gives
            // about 0.0033 s between coins.
            fallIntervalTime = fallInterval / numberOfCoins;

            if (chipColorChange) {
                ChangeFlatChipColor colorChanger = coin.GetComponent<ChangeFlatChipColor>();
                if (colorChanger != null) {
                    colorChanger.ChangeColor(chipColorIndex);                    
                } else {
                    Debug.LogError("no ChaneFlatChipColor on coin, not changing color");
                }
            }

            //create start positions
            float t = (float)i / ((float)numberOfCoins);
            // The random horizontal spread narrows toward the top: with randomX 3 and 15 coins,
            // coin 0 gets r 3 and coin 10 gets r 1. The float Range includes both ends, so the
            // offset lies in -r to r + 1.
            float r = randomX * (1 - t);
            Vector3 startpos = coins[i].transform.localPosition;
            startpos.x = UnityEngine.Random.Range(-r, r + 1) + fallStartOffset.x;
            // Starts each coin at its final height plus the fall offset, because the tween below
            // targets i * coinSpacing. With the defaults, coin 2 starts 416 units above the prefab
            // position and lands at y 16.
            startpos.y += ((i * coinSpacing) + fallStartOffset.y);
            coins[i].transform.localPosition = startpos;

            //create fall tweens
            GameObject go = coins[i].gameObject;
            Hashtable hash = new Hashtable();
            hash.Add("y", i * coinSpacing);
            hash.Add("isLocal", true);
            hash.Add("time", fallTime);
            // Each coin waits one interval longer than the coin below it, plus 0.01 to 0.05 s of
            // jitter, which makes the coins land in order.
            hash.Add("delay", (i + 1) * fallIntervalTime + UnityEngine.Random.Range(.01f, .05f));
            hash.Add("easeType", fallInTweenType);
            iTween.MoveTo(go, hash);

        }


        ready = true;
    }

    void Update() {
        if (cashOutASAP && ready) {
            cashOutASAP = false;
            CashOut();
        }
    }

    public void CashOut() {
        if (!ready) {
            cashOutASAP = true;
        } else {
            firstCoinReachedDestination = false;
            for (int i = 0; i < numberOfCoins; i++) {
                TweenTransform trans = TweenTransform.Begin(coins[i].gameObject, flyTime + UnityEngine.Random.Range(-0.1f, 0.1f), cashOutTarget);
                trans.method = UITweener.Method.EaseIn;

                UITweener tween = coins[i].GetComponent<UITweener>();
                // The top coin leaves first: with 15 coins and speed 5, coin 14 waits about 0.013
                // s and coin 0 waits 0.2 s, before cashOutDelay and jitter are added.
                tween.delay = cashOutDelay + ((numberOfCoins - i) / (CashOutSpeed * numberOfCoins)) + UnityEngine.Random.Range(0.00f, 0.06f);
                // When each coin's tween finishes, it sends ReachedDestination to that coin's own
                // object.
                tween.callWhenFinished = "ReachedDestination";
                tween.eventReceiver = coins[i].gameObject;
            }

            // While ready is false, a further CashOut only sets the deferred flag.
            ready = false;
        }
    }

    public void Clear() {
        foreach (UISprite item in coins) {
            if (item.gameObject != null) NGUITools.Destroy(item.gameObject);
        }
    }

    public void PlayEffect() {
        if (coinCollectedParticle) {
            coinCollectedParticle.Play();
        }

        // CashOut resets this flag, so only the first effect after each cash-out notifies the
        // parent.
        if (!firstCoinReachedDestination) {
            firstCoinReachedDestination = true;
            transform.parent.SendMessage("FirstCoinInAStackReachedDestination");
        }
    }

    public void OnCollectBonusReady() {
        if (theseAreBonusCoins) {
            Init();
        }
    }

}
