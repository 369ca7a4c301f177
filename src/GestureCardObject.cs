using UnityEngine;

/// <summary>
/// On the card prefab: pressing a card and dragging sideways marks the cards passed over, and the
/// release raises (or lowers) them; a swipe up plays the raised cards. A plain tap is left to the
/// card's button.
/// </summary>
public class GestureCardObject : MonoBehaviour
{
	private const float FLICK_DISTANCE = 50f;
	private const float DRAG_DISTANCE = 10f;

	public Transform mParent;
	public BigTwoPlayer playerParent;
	public GameObject cardObject;
	public PokerCard card;
	public bool pressStart;
	public bool touchOn;

	private Vector2 _dragged;

	void OnPress(bool isPressed)
	{
		if (playerParent == null)
			return;
		if (isPressed)
		{
			_dragged = Vector2.zero;
			playerParent.sendPressDownOnCards(true);
			mark(this);
			return;
		}
		if (_dragged.y > FLICK_DISTANCE)
		{
			playerParent.resetPressDownOnCards(false);
			playerParent.getHand().resetMarked();
			playerParent.flickCards = true;
		}
		else if (Mathf.Abs(_dragged.x) > DRAG_DISTANCE)
		{
			playerParent.moveUpHighlightedCards();
		}
		else
		{
			playerParent.resetPressDownOnCards(false);
			playerParent.getHand().resetMarked();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (playerParent == null || !pressStart)
			return;
		_dragged += delta;
		float from = Mathf.Min(transform.localPosition.x, transform.localPosition.x + _dragged.x);
		float to = Mathf.Max(transform.localPosition.x, transform.localPosition.x + _dragged.x);
		foreach (Transform other in mParent)
		{
			GestureCardObject gesture = other.GetComponent<GestureCardObject>();
			if (gesture != null && other.localPosition.x >= from && other.localPosition.x <= to)
				mark(gesture);
		}
	}

	static void mark(GestureCardObject gesture)
	{
		if (gesture.touchOn)
			return;
		gesture.touchOn = true;
		gesture.card.isMarked = true;
		gesture.cardObject.transform.GetChild(0).GetComponentInChildren<UISprite>().color = Color.gray;
	}
}
