// Stand-in for the Steam platform client (Steamworks achievements). This build has no Steam: the
// client always reports "not connected" and unlocks nothing.
namespace Steam
{
	public static class SteamPlatform
	{
		/// <summary>Always false: there is no Steam client here.</summary>
		public static bool IsConnected
		{
			get { return false; }
		}

		/// <summary>Unlocks nothing; false (not connected).</summary>
		public static bool UnlockAchievement(string apiName)
		{
			return false;
		}
	}
}
