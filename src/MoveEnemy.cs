using UnityEngine;

public class MoveEnemy : MonoBehaviour
{
    public Rigidbody Enemy;
    public Rigidbody SphareBall;
    public int speed = 15;
    public int speed2 = 10;

    // Start is called before the first frame update
    void Start()
    {
        Enemy = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Enemy.AddForce(Vector3.back * speed);
    }
}
