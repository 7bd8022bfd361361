// Stand-in for the Unity engine's AndroidJavaClass: a Java class by name, with no Java VM behind
// it (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
