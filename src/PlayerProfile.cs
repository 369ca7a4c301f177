/// <summary>
/// A profile to show: the local player's own, or a rival's, made the same every time from its seed.
/// </summary>
public class PlayerProfile
{
	private static readonly string[] NAMES = {
		"Alice", "Ben", "Carla", "Dev", "Elena", "Felix", "Grace", "Hiro", "Ines", "Jamal",
		"Kira", "Leo", "Maya", "Nico", "Olga", "Pedro", "Quinn", "Rosa", "Sami", "Tara"
	};

	public int level;
	public string name;

	public PlayerProfile(bool isLocal, int seed)
	{
		if (isLocal)
		{
			level = App.Player.level;
			name = App.Player.Properties.profile_name;
			return;
		}
		System.Random random = new System.Random(seed);
		level = random.Next(1, 61);
		name = NAMES[random.Next(NAMES.Length)];
	}
}
