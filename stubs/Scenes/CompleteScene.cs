namespace Scenes
{
    internal static class CompleteScene
    {
        public static void Build()
        {
        }
    }
}
