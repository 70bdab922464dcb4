// Placeholder until the Menu scene is written.
namespace Example
{
    public static class MenuScene
    {
        public static void Build()
        {
        }
    }
}
