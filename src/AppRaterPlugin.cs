/// <summary>
/// The app rating prompt's reward: the credits a rating gives.
/// </summary>
public class AppRaterPlugin
{
	public static int creditsToAward = 500;
}
