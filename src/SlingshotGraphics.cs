/*
 * Moves and stretches a slingshot's two band objects and its rock holder from a pull vector. The
 * holder's position found in Start serves as the origin, and a zero pull is applied there.
 */
using UnityEngine;

public class SlingshotGraphics : MonoBehaviour {

   
    public float maxX =  0.8f;
	public float minX = -0.8f;
	public float minY = -1.2f;
	public float maxY;
	
	private GameObject left_;
	private GameObject right_;
	private GameObject holder_;
	private float inix;
	private float iniy;
	private float curx;
	private float cury;
	
	void Start () {
		left_ =  GameObject.Find("GameSlingLeft");
        right_ = GameObject.Find("GameSlingRight");
        holder_ = GameObject.Find("GameSlingRockHolder");

        inix = holder_.transform.position.x;
        iniy = holder_.transform.position.y;

		SetDeformVector(new Vector3(0,0,0));
	}
	
	
	void Update () {
		
	}
	
	/// <summary>
	/// Clamps the pull to minX..maxX and minY..maxY around the start point. Band height scale is
	/// -(dy - 1) * 1.62, which gives 1.62 at rest and 3.564 at dy = -1.2, and the two band widths
	/// always sum to 2.
	/// </summary>
	public void SetDeformVector(Vector3 v)
	{
        float delta = v.y;
        if (delta >= 0.0f)
        {
            cury = iniy;
        }
		cury = iniy + v.y;

		
		if(cury < minY + iniy)
			cury = minY + iniy;
		if(cury > maxY + iniy)
			cury = maxY + iniy;
	
		curx = inix + v.x;
		
		if(curx < minX + inix)
			curx = minX + inix;
		if(curx > maxX + inix)
			curx = maxX + inix;
		
		holder_.transform.position = new Vector3(curx * 0.9f, cury, 0) ;
		left_.transform.localScale = new Vector3((curx + inix + 1) ,  -1f * ((cury - iniy -1)) * 1.62f,1f);
		
		right_.transform.localScale = new Vector3(2 - (curx + inix + 1),  -1f * ((cury - iniy -1)) * 1.62f,1f);
		
		holder_.transform.localScale = new Vector3(1, -1f * ((cury - iniy -1)) * 1.2f , 1);
		
	}
}
