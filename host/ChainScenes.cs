namespace Host
{
    public static partial class Scenes
    {
        static void BuildController() { }
        static void BuildBrivilio() { }
    }
}
