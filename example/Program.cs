// The start: does Unity's part and no more. It makes the objects of the game's scene with their
// settings as the editor sets them, keeps the game's saved data in the folder "saved", then plays
// eleven seconds of frames; given X Y, it clicks once at that screen point after the ads are up.
using System.IO;
using System.Threading;
using UnityEngine;

Application.persistentDataPath = Path.GetFullPath("saved");
Directory.CreateDirectory(Application.persistentDataPath);
Scene.Build("http://127.0.0.1:8080/ScrollAdList.txt");
for (int frame = 1; frame <= 110; frame++)
{
    if (frame == 30 && args.Length == 2)
    {
        EngineHost.Click(float.Parse(args[0]), float.Parse(args[1]));
    }
    EngineHost.Frame(0.1f);
    Thread.Sleep(100);
}

public static class Scene
{
    // "Game" comes first, so that its Start can turn the ads off before theirs runs.
    public static void Build(string addsURL)
    {
        new GameObject("Game").AddComponent<Game>();
        new GameObject("ScrollingAdds").AddComponent<ScrollingAdds>().AddsURL = addsURL;
        new GameObject("GameSlingLeft");
        new GameObject("GameSlingRight");
        new GameObject("GameSlingRockHolder").transform.position = new Vector3(0, -1, 0);
        new GameObject("Slingshot").AddComponent<SlingshotGraphics>();
        GameObject score = new GameObject("Score");
        score.AddComponent<TextMesh>();
        score.AddComponent<ScoreText>();
    }
}
