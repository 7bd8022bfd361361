// Stand-in for the Unity engine's IUserProfile: a player of the social platform.
namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
	}
}
