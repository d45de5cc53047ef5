// The host, as the Unity player does with the start scene: one object carrying Main, frames, and
// typed lines turned into taps. `win <score> <coins>` and `lose <score> <coins>` stand in for the
// round, which is not in this code.
using System;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Both values are set before Main is added, because AddComponent on an active scene object
        // hands the new component to Host.Enable straight away.
        Application.platform = RuntimePlatform.Android;
        Application.identifier = "com.example.foodgame";
        GameObject main = new GameObject("Main");
        main.AddComponent<global::Main>();
        // Show first runs a second of frames, so replies due on later frames arrive before the
        // first print.
        Show(main);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops runs of spaces, so a blank line has no words and is skipped
            // without an echo or a print.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (words[0] == "tap")
            {
                // The name is looked up under main, and Print lists each object as its names
                // joined by '/'.
                Transform target = main.transform.Find(words[1]);
                Button button = target == null ? null : target.GetComponent<Button>();
                // If Host.Tap returns false, as for an Image with raycastTarget off (which Print
                // marks "(no tap)"), the message is the same as for a missing object or button.
                if (button == null || !Host.Tap(button))
                {
                    Console.WriteLine("nothing to tap at " + words[1]);
                }
            }
            else if (words[0] == "wait")
            {
                Frames(float.Parse(words[1]));
            }
            else if ((words[0] == "win" || words[0] == "lose") && GameManager.Instance.GameState == GameStateEnum.Gaming)
            {
                // This runs only while the state is Gaming; otherwise the result is dropped,
                // though the screen is still printed.
                GameManager.Instance.GameOver(words[0] == "win", int.Parse(words[1]), int.Parse(words[2]));
            }
            Show(main);
        }
    }

    private static void Frames(float seconds)
    {
        // The 0.05 margin keeps rounding in passed from adding or dropping a frame: one second
        // runs 10 frames of 0.1 s, and a wait under 0.05 s runs none.
        for (float passed = 0f; passed < seconds - 0.05f; passed += 0.1f)
        {
            Host.RunFrame(0.1f);
        }
    }

    // Runs about one second of frames, then prints the state and every active object under root.
    private static void Show(GameObject root)
    {
        Frames(1f);
        Console.WriteLine("== " + GameManager.Instance.GameState + (GameManager.Instance.isExtraLife ? " extra life" : ""));
        Print(root.transform, "");
        Console.WriteLine("==");
    }

    /// <summary>
    /// Prints depth first, skipping an inactive child together with its whole subtree; the root
    /// itself is not printed, so paths start at its children.
    /// </summary>
    private static void Print(Transform parent, string path)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string childPath = path + child.gameObject.name;
            string line = childPath;
            Text text = child.GetComponent<Text>();
            Image image = child.GetComponent<Image>();
            if (text != null)
            {
                line += " \"" + text.text + "\"";
            }
            if (image != null && image.sprite != null)
            {
                line += " [" + image.sprite.name + "]";
            }
            if (image != null && !image.raycastTarget)
            {
                line += " (no tap)";
            }
            Console.WriteLine(line);
            Print(child, childPath + "/");
        }
    }
}
