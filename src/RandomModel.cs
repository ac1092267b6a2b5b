/*
 * Spawns one of the three preloaded ResoursLoad models as a child of this object.
 */
using UnityEngine;
using Vuforia;
public class RandomModel : MonoBehaviour
{
    private int index;
    private GameObject obj;
	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {

    }
    public void Creat()
    {
        // The integer overload excludes the upper bound, so index is 1 to 4; 1 and 2 pick Model1
        // and Model2, and both 3 and 4 pick Model3.
        index = Random.Range(1, 5);
        if(index.Equals(1))
        {
             obj = Instantiate(ResoursLoad.Instance.Model1, this.transform) as GameObject;
         }
         else if (index.Equals(2))
         {
            obj = Instantiate(ResoursLoad.Instance.Model2, this.transform) as GameObject;
        }
         else
        {
            obj = Instantiate(ResoursLoad.Instance.Model3, this.transform) as GameObject;
        }
         obj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
         obj.transform.localPosition = Vector3.zero;
         obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        
    }
}
