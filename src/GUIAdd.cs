/*
 * Pairs an ad's data with the texture loaded from its saved PNG, ready to be drawn as a button.
 */
using UnityEngine;


public class GUIAdd {

    private AddData add;
    private Texture2D tex;
    
    public AddData Add
    {
        get { return add; }
        set { add = value; }
    }

    public Texture2D Tex
    {
        get { return tex; }
        set { tex = value; }
    }
}
