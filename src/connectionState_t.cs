/// <summary>The connection a popup needs before it shows; none: it shows offline too.</summary>
public enum connectionState_t
{
	none
}
