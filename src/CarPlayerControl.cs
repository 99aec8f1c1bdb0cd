/*
 * Turns UI button flags into a move value each frame: 1 while moving up in drive, -1 while moving
 * up in reverse, otherwise 0. SetTrans switches between drive and reverse and swaps the gear icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPlayerControl : MonoBehaviour {

    public float move;
    public int transmission;
    public bool moveUp;
    public bool moveDown;
    public bool transUp;

    public Image transImg;
    public Sprite transD;
    public Sprite transR;

	void Start () {
        moveUp = false;
        moveDown = false;
        transUp = true;
	}

	void Update () {
        if (moveUp && transUp)
        {
            move = 1f;
        }
        else if (moveUp && !transUp)
        {
            move = -1f;
        }
        else
        {
            move = 0f;
        }
	}
    public void SetMoveUp(bool mup)
    {
        moveUp = mup;
    }
    public void SetMoveDown(bool mdwn)
    {
        moveDown = mdwn;
    }
    public void SetTrans()
    {
        // The flag flips first, so the sprite set below matches the new gear: true shows transD,
        // false shows transR.
        transUp = !transUp;
        if (transUp)
        {
            transImg.sprite = transD;
        }
        else
        {
            transImg.sprite = transR;
        }
    }
}
