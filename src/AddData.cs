/*
 * Holds the data for one scrolling ad: its click-through URL, its image source (a download URL or
 * a local file path), the saved PNG name, the image download in progress, and whether the image is
 * on disk.
 */
using UnityEngine;


public class AddData
{ 
    private string texName;
    private string addURL;
    private string imgURL;
    private WWW stream;
    /// <summary>
    /// Starts false and is set true once the image is written to disk. ScrollingAdds uses it so it
    /// never saves twice and so it skips failed downloads.
    /// </summary>
    private bool local;

    public AddData(string AddURL_, string ImgURL_)
    {
        addURL = AddURL_;
        imgURL = ImgURL_;
        local = false;
    }

    
    public string TexName
    {
        get { return texName; }
        set { texName = value; }
    }

    public string AddURL
    {
        get { return addURL; }
        set { addURL = value; }
    }

    public string ImgURL
    {
        get { return imgURL; }
        set { imgURL = value; }
    }

    public WWW Stream
    {
        get { return stream; }
        set { stream = value; }
    }

    public bool Local
    {
        get { return local; }
        set { local = value; }
    }

}
