using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The engine, the store's events and the saved data are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh on a saved-data folder of its own, with the billing unpaid.
public abstract class GameTest : IDisposable
{
    protected readonly string root = Directory.CreateTempSubdirectory().FullName;
    protected readonly string saved;

    protected GameTest()
    {
        saved = Directory.CreateDirectory(Path.Combine(root, "saved")).FullName;
        Application.persistentDataPath = saved;
        Billing.Paid = false;
        NewStart();
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    protected string MissingList
    {
        get { return new Uri(Path.Combine(root, "missing.txt")).AbsoluteUri; }
    }

    protected static ScrollingAdds Ads
    {
        get { return GameObject.Find("ScrollingAdds").GetComponent<ScrollingAdds>(); }
    }

    // A new start: an empty scene, the saved data read again, no store handler left listening.
    protected static void NewStart()
    {
        EngineHost.Clear();
        foreach (FieldInfo storeEvent in typeof(StoreEvents).GetFields())
        {
            storeEvent.SetValue(null, null);
        }
    }

    // An ad host in a temp folder: the ads "one" and "two" with file:// addresses, then moreLines.
    protected string AdList(string moreLines)
    {
        string host = Directory.CreateDirectory(Path.Combine(root, "host")).FullName;
        string list = "version,3\n";
        foreach (string name in new[] { "one", "two" })
        {
            File.WriteAllText(Path.Combine(host, name + ".png"), name);
            list += "http://adhost.example/" + name + "," + new Uri(Path.Combine(host, name + ".png")).AbsoluteUri + "\n";
        }
        File.WriteAllText(Path.Combine(host, "list.txt"), list + moreLines);
        return new Uri(Path.Combine(host, "list.txt")).AbsoluteUri;
    }

    // Plays frames of a quarter second; gives what they printed.
    protected static string Play(int frames)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            for (int i = 0; i < frames; i++)
            {
                EngineHost.Frame(0.25f);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Clicks once and plays the frame; gives the addresses it opened.
    protected static string[] ClickAt(float x, float y)
    {
        EngineHost.Click(x, y);
        return Play(1).Split('\n').Where(line => line.StartsWith("OpenURL ")).Select(line => line.Substring(8)).ToArray();
    }

    // A click in the middle of the first visible slot (pos1) of the banner at rest.
    protected static string[] ClickFirstVisibleAd()
    {
        float size = Screen.width * Ads.addSize;
        return ClickAt(Screen.width * Ads.offset + size / 2, Screen.height * Ads.vPosition + size / 2);
    }
}
