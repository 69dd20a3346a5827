/*
 * Row click handler that asks KZCartoonList to play this row's cartoon.
 */
using UnityEngine;

public class KZCartoonItem : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {

    }

    public void Clk_Show_Cartoon()
    {
        KZCartoonList._instance.CartoonPlay(this.transform);
    }
}
