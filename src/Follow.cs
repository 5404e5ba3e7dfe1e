using UnityEngine;

public class Follow :MonoBehaviour
{
    public Transform obj;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copies position only, not rotation, every frame; obj must be assigned before the first
        // Update.
        transform.position = obj.position;
	}
}
