using UnityEngine;

public class RoadCreater : MonoBehaviour
{
    public GameObject RoadPrefab;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("instantiating");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CreateRoad()
    {
    }
}
