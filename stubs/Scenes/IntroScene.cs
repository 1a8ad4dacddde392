namespace Scenes
{
    internal static class IntroScene
    {
        public static void Build()
        {
        }
    }
}
