namespace Scenes
{
    internal static class PageItemScene
    {
        public static void Build()
        {
        }
    }
}
namespace Scenes
{
    internal static class PageItem2Scene
    {
        public static void Build()
        {
        }
    }
}
