// Stand-in for the game's server (balancer, gate, match rooms, HTTP rank pages) on 127.0.0.1.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
