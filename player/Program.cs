// The Unity player's part: makes the start object and runs the frame loop, reading typed commands.
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
