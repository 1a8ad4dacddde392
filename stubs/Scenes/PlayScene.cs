namespace Scenes
{
    internal static class PlayScene
    {
        public static void Build()
        {
        }
    }
}
