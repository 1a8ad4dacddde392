namespace Scenes
{
    internal static class Page1Scene
    {
        public static void Build()
        {
        }
    }
}
namespace Scenes
{
    internal static class Page2Scene
    {
        public static void Build()
        {
        }
    }
}
