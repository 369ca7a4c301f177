/*
 * Shows a reward popup with groups for credits, keys, eggs, powerups and clubs, where a group
 * appears only for a positive amount. Visible groups are packed into GroupPositions slots in that
 * fixed order, so gaps left by zero amounts close up. Opening the popup adds the credit and key
 * amounts to PlayerStatsUIDeductibles. The collect button removes them and posts notifications for
 * the stats display. The single instance is fetched lazily from ConnectionlessPopupManager.
 */
using UnityEngine;

public class ItemsGrantedWithDescription : MonoBehaviour
{
    /// <summary>
    /// Slot positions indexed 0 to 4 by order of visible groups, so five entries cover every group
    /// being shown at once.
    /// </summary>
    [SerializeField] Vector3[] GroupPositions;
    [SerializeField] UILabel _TitleLabel;
    [SerializeField] UILabel _DetailsLabel;
    [SerializeField] UILabel _CreditsLabel;
    [SerializeField] UILabel _KeysLabel;
    [SerializeField] UILabel _EggsLabel;
    [SerializeField] UILabel _PowerupsLabel;
    [SerializeField] UILabel _ClubsLabel;
    [SerializeField] GameObject _VipNotification;
    [SerializeField] GameObject _FreeEggNotification;

    private int _CreditsAmount;
    private int _KeysAmount;
    private int _EggsAmount;
    private int _PowerupsAmount;
    private int _ClubsAmount;


    private static ItemsGrantedWithDescription _Instance = null;
    private static ItemsGrantedWithDescription Instance
    {
        get
        {
            if (null == _Instance)
            {
                _Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWithDescription>();
            }
            return _Instance;
        }
    }

    private GameObject Window
    {
        get
        {
            return this.gameObject;
        }
    }



    /// <summary>
    /// Each amount setter hides its label's parent group for zero or less. Otherwise it shows the
    /// group with a plus prefix and moves it to a slot.
    /// </summary>
    private int CreditsAmount
    {
        get { return _CreditsAmount; }
        set
        {
            _CreditsAmount = value;

            if (_CreditsAmount <= 0)
            {
                NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_CreditsLabel.transform.parent.gameObject, true);
                _CreditsLabel.text = "+" + _CreditsAmount;
                // Credits come first, so when shown they always take slot 0.
                _CreditsLabel.transform.parent.localPosition = GroupPositions[0];
            }
        }
    }

    private int KeysAmount
    {
        get { return _KeysAmount; }
        set
        {
            _KeysAmount = value;

            if (_KeysAmount <= 0)
            {
                NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_KeysLabel.transform.parent.gameObject, true);
                _KeysLabel.text = "+" + _KeysAmount;
                // The slot is the count of visible groups before this one: keys after 10 credits
                // get slot 1, and keys with no credits get slot 0.
                _KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
            }
        }
    }

    private int EggsAmount
    {
        get { return _EggsAmount; }
        set
        {
            _EggsAmount = value;

            if (_EggsAmount <= 0)
            {
                NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_EggsLabel.transform.parent.gameObject, true);
                _EggsLabel.text = "+" + _EggsAmount;
                _EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
            }
        }
    }

    private int PowerupsAmount
    {
        get { return _PowerupsAmount; }
        set
        {
            _PowerupsAmount = value;

            if (_PowerupsAmount <= 0)
            {
                NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_PowerupsLabel.transform.parent.gameObject, true);
                _PowerupsLabel.text = "+" + _PowerupsAmount;
                _PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
            }
        }
    }

    private int ClubsAmount
    {
        get { return _ClubsAmount; }
        set
        {
            _ClubsAmount = value;

            if (_ClubsAmount <= 0)
            {
                NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(_ClubsLabel.transform.parent.gameObject, true);
                _ClubsLabel.text = "+" + _ClubsAmount;
                _ClubsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(4)];
            }
        }
    }



    public static void Show(string title = "YOU HAVE EARNED", int creditsAmt = 0, int keysAmt = 0, int eggsAmt = 0, int powerupsAmt = 0, int clubsAmt = 0, bool vipApplied = false, bool freeEgg = false, string details = "")
    {
        Instance.DoShow(title, creditsAmt, keysAmt, eggsAmt, powerupsAmt, clubsAmt, vipApplied, freeEgg, details);
    }



    private void DoShow(string title = "YOU HAVE EARNED", int creditsAmt = 0, int keysAmt = 0, int eggsAmt = 0, int powerupsAmt = 0, int clubsAmt = 0, bool vipApplied = false, bool freeEgg = false, string details = "")   
    {
        _TitleLabel.text = title;
        _DetailsLabel.text = details;
        // Setters run in group order because each reads the amounts set before it to pick its
        // slot. Reordering them would misplace groups.
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;
        ClubsAmount = clubsAmt;

        // The VIP note shows only alongside credits and the free-egg note only alongside eggs,
        // even when their flags are set.
        NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive(_FreeEggNotification, freeEgg && EggsAmount > 0);
        
        DisplayWindow();
    }


    /// <summary>
    /// Counts visible groups that come before the one at defaultIndex, which acts only as a bound.
    /// Example: credits 0, keys 5, eggs 3 and powerups 2 give powerups (default 3) index 2, since
    /// keys and eggs precede it.
    /// </summary>
    private int GetFirstUnoccupiedIndex(int defaultIndex)
    {
        int retVal = 0;

        if (CreditsAmount > 0 && 0 < defaultIndex) retVal++;
        if (KeysAmount > 0 && 1 < defaultIndex) retVal++;
        if (EggsAmount > 0 && 2 < defaultIndex) retVal++;
        if (PowerupsAmount > 0 && 3 < defaultIndex) retVal++;

        return retVal;
    }

    public void CollectButtonPressed()
    {
        // Removes the same credit and key deductions DisplayWindow added, using the current
        // amounts, then posts notifications to refresh the stats and labels.
        PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
        PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
    }

    public void DisplayWindow()
    {
        // Reads the current amounts, so DoShow sets them before calling this.
        PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
        PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);

        NGUITools.SetActive(Window, true);
    }
}
