// Starts the game and reads the host's input from standard input, one command a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Controller c = Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(c, line);
            }
            catch (Exception e)
            {
                // GetBaseException unwraps the TargetInvocationException that reflection puts
                // around an error thrown inside a clicked method, so the printed message is that
                // method's own. A bad line is only reported, and the loop goes on reading.
                Console.WriteLine($"error: '{line}': {e.GetBaseException().Message}");
            }
        }
    }

    public static void Run(Controller c, string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "": return;
            case "frames":
                for (int n = int.Parse(word[1]); n > 0; n--) Engine.Frame();
                return;
            case "click":
                // A click names a public method of Controller by its exact name. A third word is
                // passed as the method's single argument, so that method must then take one
                // string. Without a third word it must take none.
                var method = typeof(Controller).GetMethod(word[1]) ?? throw new ArgumentException("no button " + word[1]);
                method.Invoke(c, word.Length > 2 ? new object[] { word[2] } : null);
                return;
            case "key":
                // The key is held and pressed for exactly one frame, then released, so GetKey and
                // GetKeyDown both see it in that frame only.
                KeyCode key = Enum.Parse<KeyCode>(word[1]);
                Input.keys.Add(key);
                Input.keysDown.Add(key);
                Engine.Frame();
                Input.keys.Clear();
                Input.keysDown.Clear();
                return;
            case "swipe":
                Scene.Swipe(word[1]);
                return;
            case "show":
                Scene.Show(c);
                return;
            default:
                throw new ArgumentException("commands: frames N, click Method [arg], key K, swipe left|right, show");
        }
    }
}
