// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics), a service that is not here: it only
// records the project id that the SDK was started with.
namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static string projectId;

		public static void StartSDK(string appId) => projectId = appId;
	}
}
