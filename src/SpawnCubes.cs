using UnityEngine;

public class SpawnCubes : MonoBehaviour {
    public GameObject cube;
	// Use this for initialization
	void Start () {
        // Places 200 cubes at random points on a sphere of radius 80 around the world origin.
        for (int i = 0; i < 200; i++)
        {
            Vector3 point = Random.onUnitSphere * 80;
            Instantiate(cube, point, Quaternion.identity);
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
