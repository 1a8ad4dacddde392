namespace Scenes
{
    internal static class PageStoryScene
    {
        public static void Build()
        {
        }
    }
}
