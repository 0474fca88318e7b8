// Stand-in: Unity namespaces that the scripts name with nothing used from them.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Advertisements { }
