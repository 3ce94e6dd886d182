namespace Host
{
    public static class MiniGameScene
    {
        public static void Build() { }
    }
}
