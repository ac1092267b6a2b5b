using UnityEngine;

public class TipCroller : MonoBehaviour
{
    private float time;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        // Destroys its object once about 2 seconds of scaled frame time have passed, so a zero
        // timescale holds it.
        if(time>=2)
        {
            Destroy(this.gameObject);
        }
	}
}
