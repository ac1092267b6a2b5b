using UnityEngine;

public class FirstGame : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // The tutorial prefab appears until ScrollCroller.FirstStart stores this key.
        if(!PlayerPrefs.HasKey("firstgame"))
        {
            Instantiate(Resources.Load("Prefab/FirstGame"));
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Clears all PlayerPrefs, so the tutorial shows again next start.
        if(Input.GetKeyDown(KeyCode.A))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
