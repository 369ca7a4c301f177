/*
 * Shows or hides its GameObject by whether the player has made any purchase: payers get
 * enableInstead, non-payers get its opposite. The check repeats on awake, enable and data ready,
 * and with no player loaded nothing changes.
 */
using UnityEngine;

public class IfPurchaserDisable : OnDataReadySubscriber
{
  [SerializeField] bool enableInstead;

  protected override void DoAwake()
  {
    CheckToDisable();
    base.DoAwake();
  }

  protected override void DoOnDataReady()
  {
    CheckToDisable();
    base.DoOnDataReady();
  }
  
  void OnEnable()
  {
    CheckToDisable();
  }

  void CheckToDisable()
  {
    if( App.Player != null )
    {
      if( App.Player.TotalPurchase > 0.0f )
        NGUITools.SetActive(this.gameObject, enableInstead);
      else
        NGUITools.SetActive(this.gameObject, !enableInstead);
    }
  }
}
