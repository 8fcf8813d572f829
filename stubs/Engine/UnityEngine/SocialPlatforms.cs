// Stand-in for the namespace UnityEngine.SocialPlatforms: the source only imports it (StringTable.cs), so it holds one empty mark.
namespace UnityEngine.SocialPlatforms
{
    internal interface ISocialPlatform
    {
    }
}
