namespace Scenes
{
    internal static class HowToScene
    {
        public static void Build()
        {
        }
    }
}
