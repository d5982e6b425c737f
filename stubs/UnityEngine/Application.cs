// Stand-in for the Unity engine: Application; there is no browser, so an opened address is printed.
namespace UnityEngine {
    public static class Application {
        public static void OpenURL(string url) {
            System.Console.WriteLine("open url " + url);
        }
    }
}
