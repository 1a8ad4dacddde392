namespace Scenes
{
    internal static class PageEpliogueScene
    {
        public static void Build()
        {
        }
    }
}
