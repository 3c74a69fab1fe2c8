/*
 * Spawns the next stretch of track each time the player enters this trigger. It places a random
 * road prefab 1047 units ahead of this object's root, scatters two enemies, three blue bottles and
 * two red bottles ahead of the player within 4 units either side, and schedules the current root
 * for destruction. Start looks up the player by tag and overwrites any Inspector value, so a
 * Player-tagged object must exist when the scene starts.
 */
using UnityEngine;

public class CreateonTriger : MonoBehaviour
{

    public GameObject[] prefabArray;
    public GameObject Road2;
    public GameObject Enemy;
    public GameObject Player;
    public GameObject BlueBottle;
    public GameObject Capsule;
    public GameObject RedBottle;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Now in onTriger");
        if (col.gameObject.tag == "Player")
        {
            // The offset is measured from the root segment, not from the player, so a root at z
            // 2000 puts the new segment at z 3047.
            Vector3 Position = new Vector3(transform.root.position.x, transform.root.position.y, transform.root.position.z + 1047);
            // The int overload of Random.Range excludes its upper bound, so every index from 0 to
            // Length-1 can be picked.
            Instantiate(prefabArray[Random.Range(0, prefabArray.Length)], Position, transform.rotation);
            Vector3 Position4 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), 0, Player.transform.position.z + Random.Range(400f, 450f));
            Vector3 Position3 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), 0, Player.transform.position.z + Random.Range(200f, 250f));
            Instantiate(Enemy, Position4, Quaternion.identity);
            Instantiate(Enemy, Position3, Quaternion.identity);
            // Destroy with a delay only schedules the removal, so the spawns below still run and
            // the old segment stays in place for 3 more seconds.
            Destroy(gameObject.transform.root.gameObject, 3);
            Vector3 Position2 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), 0, Player.transform.position.z + Random.Range(250f, 300f));
            Vector3 Position6 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), 0, Player.transform.position.z + Random.Range(500f, 700f));
            Vector3 Position5 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), 0, Player.transform.position.z + Random.Range(450f, 500f));
            Instantiate(BlueBottle, Position2, Quaternion.identity);
            Instantiate(BlueBottle, Position6, Quaternion.identity);
            Instantiate(BlueBottle, Position5, Quaternion.identity);
            // Red bottles sit at y -9, while enemies and blue bottles sit at y 0.
            Vector3 Position7 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), -9, Player.transform.position.z + Random.Range(400f, 500f));
            Vector3 Position8 = new Vector3(Player.transform.position.x + Random.Range(-4f, 4f), -9, Player.transform.position.z + Random.Range(250f, 300f));
            Instantiate(RedBottle, Position7, Quaternion.identity);
            Instantiate(RedBottle, Position8, Quaternion.identity);
        }
    }
}
