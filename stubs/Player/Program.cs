// Stand-in for Unity's player: the start of the game. Reads the commands of the README from standard
// input, one a line, and plays the GameMain scene with them.
using System;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        ScenePlayer player = new ScenePlayer(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                player.Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
