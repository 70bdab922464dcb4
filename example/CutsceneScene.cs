namespace Example
{
    public static class CutsceneScene
    {
        public static void Build()
        {
        }
    }
}
