/*
 * Wraps the static logging methods of an Android Java logger class, one C# method per verbose,
 * debug, info and warning level, each passing the tag and message and returning the Java int
 * result.
 */
using UnityEngine;

namespace Helpshiftandroid
{
	public class HSLog 
	{
		AndroidJavaClass logger;
		public HSLog()
		{
			// The Java class is only bound on Android; elsewhere logger stays null, so callers
			// must check the platform before logging.
			if(Application.platform == RuntimePlatform.Android)
			{
				 logger  = new AndroidJavaClass("com.helpshift.Log");
			}
		}

		public int v(string tag, string log)
		{
			return logger.CallStatic<int>("v", tag, log);
		}
		
		public int d(string tag, string log)
		{
			return logger.CallStatic<int>("d", tag, log);
		}
		
		public int i(string tag, string log)
		{
			return logger.CallStatic<int>("i", tag, log);
		}
		
		public int w(string tag, string log)
		{
			return logger.CallStatic<int>("w", tag, log);
		}
	}
}
