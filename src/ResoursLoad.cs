/*
 * Keeps three model prefabs from Resources on one object that survives scene changes.
 */
using UnityEngine;

public class ResoursLoad : MonoBehaviour
{
    private static ResoursLoad instance;
    public GameObject Model1;
    public GameObject Model2;
    public GameObject Model3;
    public static ResoursLoad Instance
    {
        get
        {
            // The first access creates a new object marked DontDestroyOnLoad, so the instance made
            // in the loading scene is reused afterwards.
            if (instance == null)
            {
                GameObject go = new GameObject();
                go.name = "ResoursLoad";
                instance = go.AddComponent<ResoursLoad>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }
    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void ResourseModel()
    {
        // Loads Prefab/Model/1 to 3; a missing asset leaves that field null.
        Model1 = Resources.Load("Prefab/Model/"+1) as GameObject;
        Model2 = Resources.Load("Prefab/Model/" + 2) as GameObject;
        Model3 = Resources.Load("Prefab/Model/" + 3) as GameObject;

    }
}
