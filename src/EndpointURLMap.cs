// The server's endpoint map: the files name URLMap only as an alias target.
public static class EndpointURLMap
{
	public static class URLMap
	{
	}
}
