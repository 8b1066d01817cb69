/*
 * Gives the car body a random material from CarColorList at start. After DisableTime seconds it
 * disables every listed rotation tween.
 */
using UnityEngine;

public class CarColorChange : MonoBehaviour {

    public Material[] CarColorList;
    public MeshRenderer bodyMesh;

    public TweenRotation[] tweenRotaionList;


    public float DisableTime;
	// Use this for initialization
	void Start () {
        ApplyRandomCarColor();
        Invoke("FinishedPoint", DisableTime);
	}

    void ApplyRandomCarColor()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
        // 1.
        bodyMesh.material = CarColorList[Random.Range(0, CarColorList.Length)];
    }
    public void FinishedPoint()
    {
        for(int i=0; i<tweenRotaionList.Length; i++)
        {
            tweenRotaionList[i].enabled = false;
        }
    }
}
