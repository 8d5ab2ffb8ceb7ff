// The host's part of the client: what the Unity player does before the game's own code runs.
// The scenes' root objects, the Assets folder and the player loop are joined here by the start's issue.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
