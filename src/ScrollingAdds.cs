/*
 * Shows a row of clickable ad images that slides one slot left at a fixed interval, and a click
 * opens that ad's URL. When PlayerPrefs holds no image count, Start requests a comma-separated ad
 * list. Update parses that list once it arrives and starts one image download per valid line. Each
 * finished image is saved as a PNG under persistentDataPath and its name is recorded in
 * PlayerPrefs, and the textures are built after every download ends. On later runs Start rebuilds
 * the textures straight from those stored names and files, and OnGUI draws only after GUIReady is
 * set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;



public class ScrollingAdds : MonoBehaviour {

	/// <summary>
	/// Layout values are fractions of the screen: addSize, hSpacing and offset of its width,
	/// vPosition of its height. screenTime and transitionTime are the seconds spent at rest and
	/// sliding.
	/// </summary>
	public float addSize = 0.2f;
	public float hSpacing = 0.3f;
	public float vPosition = 0.5f;
	public float offset = 0.1f;
	public float transitionTime = 0.1f;
	public float screenTime = 2.2f;
	public string AddsURL = "http://adhost.example/ads/a/ScrollAdListEnglandFootball.txt";
	public GUIStyle AddStyle;
    
    /// <summary>
    /// Holds one entry per kept line of the fetched list, in file order, including ads whose
    /// download later fails.
    /// </summary>
    private List<AddData> adds;
    /// <summary>
    /// Holds only ads whose texture was loaded; the carousel indexes this list.
    /// </summary>
    private List<GUIAdd> guiAdds;

    /// <summary>
    /// Counts the saved images and numbers the image1..imageN PlayerPrefs keys; it mirrors the
    /// stored ImagesCount.
    /// </summary>
    private int LocalCount;

    private int localVersion;
    private int serverVersion;
    /// <summary>
    /// Stays null until the server response is read, so the list is parsed only once.
    /// </summary>
    private string fetchedXML;
    private string localXML;
    private WWW serverXML;

    private bool filesDownloaded;
    /// <summary>
    /// Set once in Start; when true, Update does no network work.
    /// </summary>
    private bool UseLocal;
    private bool GUIReady;

    //
    // Animation / GUI Stuff
    //

    private float timer;
    /// <summary>
    /// Index into guiAdds of the leftmost slot's ad. It advances after each slide and wraps at
    /// LocalCount.
    /// </summary>
    private int AddIndex;
    /// <summary>
    /// Left x pixel of each slot, recomputed by SetAddsAndPositions.
    /// </summary>
    private float pos0;
    private float pos1;
    private float pos2;
    private float pos3;
    private float pos4;
    private float pos5;

    /// <summary>
    /// Ads shown in the slots, from left to right.
    /// </summary>
    private GUIAdd add0;
    private GUIAdd add1;
    private GUIAdd add2;
    private GUIAdd add3;
    private GUIAdd add4;
    private GUIAdd add5;


    
	// Use this for initialization
	void Start () {

        // Keeps OnGUI and the animation idle until ConstructGUIAdds has loaded the textures.
        GUIReady = false;
        adds = new List<AddData>();
        guiAdds = new List<GUIAdd>();

        LocalCount = LocalFiles();
        if(LocalCount == 0){
            UseLocal = false;
            fetchedXML = null;
            GetXML();
        }else{
            UseLocal = true; 
            ConstructGUIAdds();
        }

	}
	
	// Update is called once per frame
	void Update () {

        //
        // Do animation
        //

        if (GUIReady)
        {
            // With the defaults of 2.2 s and 0.1 s, the row rests for 2.2 s, then slides by (timer
            // - 2.2) / 0.1 of a slot (0.5 at timer 2.25). Then the timer resets and the index
            // moves on, so the next rest frame shows each ad one slot to the left, where the slide
            // left it.
            if (timer < screenTime)
            {
                timer += Time.deltaTime;
                SetAddsAndPositions(0);
            }
            else if (timer < (screenTime + transitionTime))
            {
                SetAddsAndPositions((timer - screenTime) / transitionTime);
                timer += Time.deltaTime;
            }
            else
            {
                timer = 0.0f;

                // Wraps to 0 after the last stored image.
                if (AddIndex < (LocalCount - 1))
                {
                    AddIndex++;
                }
                else
                {
                    AddIndex = 0;
                }
            }
        }


        //
        // Do downloading of new / xml
        //

        if (!UseLocal)
        {
            // serverXML is created by GetXML only on this branch. isDone is polled each frame
            // instead of blocking.
            if (fetchedXML == null && serverXML.isDone)
            {
                fetchedXML = serverXML.text; 
                ParseString();
            }


            if (!filesDownloaded)
            {
                // done stays true only if every download has finished, failed ones included; an
                // empty list keeps it waiting.
                bool done = true;
                if (adds.Count == 0)
                {
                    done = false;
                }
                else
                {
                    foreach (AddData a in adds)
                    {
                        //Local Files Requested ?
                        if (a.Stream.isDone)
                        {
                            // Marking Local stops later frames from saving the image again. Failed
                            // downloads are never marked, so ConstructGUIAdds skips them.
                            if (!a.Local && a.Stream.error == null)
                            {
                                a.Local = true;
                                SaveTexture(a);
                                LocalCount++;  //plus one to add image
                                // The count and image{n} keys written here, numbered from 1, are
                                // what the local branch of ConstructGUIAdds reads on the next
                                // Start.
                                PlayerPrefs.SetInt("ImagesCount", LocalCount);
                                PlayerPrefs.SetString("image" + LocalCount, a.TexName);
                                PlayerPrefs.Save();
                            }
                        }
                        else
                        {
                            done = false;
                        }
                    }
                }
                // Requiring LocalCount > 0 keeps the GUI off when no image was saved.
                if (done && LocalCount > 0)
                {
                    filesDownloaded = true;
                    ConstructGUIAdds();
                }
            }    
        }
	
	}


	void OnGUI() {
        GUI.depth = 0;
        if (GUIReady)
        {
            // Each slot is a square with side addSize * Screen.width at the same height. add0
            // rests one spacing left of the offset, so it is the ad sliding out on the left.
            if (GUI.Button(new Rect(pos0, Screen.height * vPosition, Screen.width * addSize, Screen.width * addSize), add0.Tex, AddStyle) == true)
            {
                Application.OpenURL(add0.Add.AddURL);
            }


            if (GUI.Button(new Rect(pos1, Screen.height * vPosition, Screen.width * addSize, Screen.width * addSize), add1.Tex, AddStyle) == true)
            {
                Application.OpenURL(add1.Add.AddURL);

            }

            if (GUI.Button(new Rect(pos2, Screen.height * vPosition, Screen.width * addSize, Screen.width * addSize), add2.Tex, AddStyle) == true)
            {
                Application.OpenURL(add2.Add.AddURL);
            }


            if (GUI.Button(new Rect(pos3, Screen.height * vPosition, Screen.width * addSize, Screen.width * addSize), add3.Tex, AddStyle) == true)
            {
                Application.OpenURL(add3.Add.AddURL);
            }

            if (GUI.Button(new Rect(pos4, Screen.height * vPosition, Screen.width * addSize, Screen.width * addSize), add4.Tex, AddStyle) == true)
            {
                Application.OpenURL(add4.Add.AddURL);
            }
        }

	}

    /// <summary>
    /// Example: on a 1000-pixel-wide screen with hSpacing 0.3 and offset 0.1, the slots rest at
    /// -200, 100, 400, 700 and 1000. A delta_ of 0.5 moves each of them 150 pixels left.
    /// </summary>
    private void SetAddsAndPositions(float delta_)
    {

        float dxpos =  (delta_ * (Screen.width * hSpacing));

        pos0 = (Screen.width * hSpacing * -1) + (offset * Screen.width) - dxpos;
        pos1 = (Screen.width * hSpacing * 0) + (offset * Screen.width) - dxpos;
        pos2 = (Screen.width * hSpacing * 1) + (offset * Screen.width) - dxpos;
        pos3 = (Screen.width * hSpacing * 2) + (offset * Screen.width) - dxpos;
        pos4 = (Screen.width * hSpacing * 3) + (offset * Screen.width) - dxpos;

        // Walks guiAdds from AddIndex and wraps to 0 after the last entry, so ads repeat when
        // there are fewer ads than slots. With 3 ads and AddIndex 2, the slots get 2, 0, 1, 2, 0.
        int pos = AddIndex;

        add0 = guiAdds[pos];
        if (pos > guiAdds.Count - 2)//-2 to start from zero and foreknow next image
        {
            pos = 0;
        }
        else
        {
            pos++;
            Debug.Log(add0.Add.AddURL + "; -- ");
        }
        add1 = guiAdds[pos];

        if (pos > guiAdds.Count - 2)//-2 to start from zero and foreknow next image
        {
            pos = 0;
        }
        else
        {
            pos++;
        }
        add2 = guiAdds[pos];

        if (pos > guiAdds.Count - 2)//-2 to start from zero and foreknow next image
        {
            pos = 0;
        }
        else
        {
            pos++;
        }
        add3 = guiAdds[pos];

        if (pos > guiAdds.Count - 2)//-2 to start from zero and foreknow next image
        {
            pos = 0;
        }
        else
        {
            pos++;
        }
        add4 = guiAdds[pos]; 
    }

    private void TransitionAdds()
    {
    
    }

    /// <summary>
    /// Zeroing the stored count sends the next Start down the download path again; the saved files
    /// are left as they are.
    /// </summary>
    void reset()
    {
        PlayerPrefs.SetInt("ImagesCount", 0);
    }

    /// <summary>
    /// Both branches read the PNGs back from persistentDataPath instead of using the downloaded
    /// texture.
    /// </summary>
    void ConstructGUIAdds()
    {

        if (UseLocal)//Texture from local
        {
            
            // Names are stored under image1..imageN, so the loop starts at 1.
            for (int i = 1; i <= LocalCount; i++)
            {
                GUIAdd guiad = new GUIAdd();

                string Name = PlayerPrefs.GetString("image" + i);
                string p2 = Application.persistentDataPath + "/" + Name;
                // Rebuilds the click URL from a fixed prefix and the file name without its last
                // four characters, which are the .png that SaveTexture added. ImgURL here holds
                // the local file path.
                AddData a = new AddData("http://adhost.example/" + Name.Substring(0, Name.Length - 4), p2);
                a.TexName = Name;
                guiad.Add = a;
                Debug.Log(a.AddURL + "; -- " + a.ImgURL);
                byte[] getpic = File.ReadAllBytes(a.ImgURL);
                // The 1x1 size is a placeholder that LoadImage replaces with the image's own size.
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(getpic);
                guiad.Tex = tex;
                guiAdds.Add(guiad); 
            }
            GUIReady = true;
        }
        else // Texture from streamed
        {

            foreach (AddData ad in adds)
            {
                if (!ad.Local)//download failed, nothing saved
                {
                    continue;
                }
                GUIAdd guiad = new GUIAdd();
                string p = ad.TexName;
                string p2 = Application.persistentDataPath + "/" + p;
                guiad.Add = ad;
                Debug.Log(p + "; -- " + p2);
                byte[] getpic = File.ReadAllBytes(p2);
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(getpic);
                guiad.Tex = tex;
                guiAdds.Add(guiad);
            }
            SetAddsAndPositions(0);
            GUIReady = true;
        }


    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key was never set, so a fresh install takes the
    /// download branch.
    /// </summary>
    int LocalFiles()
    {
        return PlayerPrefs.GetInt("ImagesCount");
    }

    void GetXML()
    {
        // Starts the request without blocking; Update polls it.
        serverXML = new WWW(AddsURL);
    }

    /// <summary>
    /// Expects newline-separated lines. A line starting with "version," is only logged; other lines
    /// are clickURL,imageURL. A line is dropped if it has fewer than two fields or its click URL
    /// fails StaysInDataPath. Each kept line starts its image download at once.
    /// </summary>
    void ParseString()
    {
        string[] lines = fetchedXML.Split('\n');
        
        foreach(string line in lines)
        {
            if (line.StartsWith("version,"))
            {
                int startVersion = line.IndexOf("version,") + "version,".Length;
                string version = line.Substring(startVersion, line.Length - startVersion);

                Debug.Log("Vesion = " + version);
            }
            else
            {
                string[] elements = line.Split(',');
                if (elements.Length < 2 || !StaysInDataPath(elements[0]))
                {
                    continue;
                }
                AddData ad = new AddData(elements[0], elements[1]);
                ad.Stream = new WWW(ad.ImgURL);
                adds.Add(ad);
            }
        }
    }

    void ParseXML()
    {
    }

    /// <summary>
    /// Checks that the name SaveTexture would derive from this URL (every character after the first
    /// 22, plus .png) resolves strictly inside persistentDataPath. It returns false for strings
    /// shorter than 22, for paths that leave the folder through .. segments or a rooted part, and
    /// for any exception.
    /// </summary>
    private bool StaysInDataPath(string addURL)
    {
        if (addURL == null || addURL.Length < 22)
        {
            return false;
        }
        try
        {
            string basePath = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string target = Path.GetFullPath(Path.Combine(basePath, addURL.Substring(22, addURL.Length - 22) + ".png"));
            // Appending the separator stops a sibling folder whose name only begins with the base
            // path from passing.
            return target.StartsWith(basePath + Path.DirectorySeparatorChar, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Names the file from the click URL the same way StaysInDataPath checked, and stores that name
    /// in TexName for PlayerPrefs and ConstructGUIAdds.
    /// </summary>
    void SaveTexture(AddData data_)
    {
      
        //Encode to a PNG
        byte[] bytes = data_.Stream.texture.EncodeToPNG();
        //Write out the PNG
        string name = data_.AddURL.Substring(22, data_.AddURL.Length - 22);
        
        data_.TexName = name + ".png";
        File.WriteAllBytes(Application.persistentDataPath + "/" + name + ".png" , bytes);
    
    }

}
