/// <summary>Why a receipt is shown: a purchase (the default), a gift or an award.</summary>
public enum ReceiptType
{
	PURCHASE,
	GIFT,
	AWARD
}
