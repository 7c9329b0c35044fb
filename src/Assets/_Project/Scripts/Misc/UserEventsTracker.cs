/*
 * Forwards custom event names and a user id to Unity Analytics through static calls.
 */
namespace Assets._Project.Scripts.Misc
{
	public static class UserEventsTracker
	{
		public static void TrackEvent(string name)
		{
			UnityEngine.Analytics.Analytics.CustomEvent(name);
		}

		public static void Initialize()
		{
		
		}

		public static void SetUserId(string id)
		{
			UnityEngine.Analytics.Analytics.SetUserId(id);
		}
	}
}
