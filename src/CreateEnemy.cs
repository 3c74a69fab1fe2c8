/*
 * Holds a public Enemy prefab reference; Start and Update do nothing.
 */
using UnityEngine;

public class CreateEnemy : MonoBehaviour {

    public GameObject Enemy;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
