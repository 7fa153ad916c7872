/*
 * Exposes shared effect objects and a force plane through a static Instance, set by whichever copy
 * woke last; the plane is taken from a root-level ForcePlane object when one exists.
 */
using UnityEngine;

public class CommonPrefabs : MonoBehaviour
{
    public GameObject bodyBurn;
    public GameObject bodyCold;
    public GameObject blueHalo;
    public GameObject redHalo;
    public Transform forcePlane;

    static CommonPrefabs instance;
    public static CommonPrefabs Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        
        if (GameObject.Find("/ForcePlane"))
        {
            forcePlane = GameObject.Find("/ForcePlane").transform;
        }
    }
}
