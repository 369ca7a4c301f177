/// <summary>
/// A button that registers itself for tracking and reports each press.
/// </summary>
public class UIButtonLog : UIButton {
	
	void Awake()
	{
		UIButtonLogManager.Register(this);
	}
	
	protected override void OnPress(bool isPressed)
	{
		if(isPressed)
			UIButtonLogManager.TrackPress(this);
		
		base.OnPress(isPressed);
	}
	
}
