/*
 * At start, shows the amount with a plus sign and culture-formatted digit grouping, so 2000
 * becomes "+2,000". The object hides itself when OnFinished is called.
 */
using UnityEngine;

public class Level5Award : MonoBehaviour {
    public int awardLevel = 5;
    public int awardAmount = 2000;
    public UILabel awardLabel;
    public GameController gc;
    // Use this for initialization
    void Start () {
        awardLabel.text = "+" + awardAmount.ToString("n0");
    }

    void OnFinished() {
        NGUITools.SetActive(gameObject, false);
    }
}
