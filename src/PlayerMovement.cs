/*
 * Pushes the player's rigidbody forward up to a speed limit, steers it sideways by device tilt on
 * mobile, and adds score for each five units of forward travel through the shared ScoreManager.
 * Collisions with tagged bottles raise or reset the multiplier and score held in ScoreManager, and
 * an object named Enemy gives the player a push and is destroyed a few seconds later. Going
 * outside the allowed x range calls GUIManager to end the game, and Movement does nothing while
 * GUIManager reports the GameOver state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public GameObject Enemy;
    public int maxspeed = 20;
    public int speed = 20;
    public int Multipliyer = 1;
    public int score;
    public int Bonus;
    public Rigidbody rb;
    int currentZ;
    /// <summary>
    /// Because this starts at -1, segment 0 is higher and scores on the first frame.
    /// </summary>
    int previousZ = -1;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        Debug.Log("Start");
        Enemy = GameObject.Find("Enemy");
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Scores are" + ScoreManager.Instance.score);
        Movement();
    }

    private void Movement()
    {


        if (GUIManager.Instance.currentState == GUIManager.MainStates.GameOver) 
        {
            return;
        }

        // Force is added only while the forward speed is below maxspeed, so the speed is limited
        // by stopping the push, not by clamping the velocity.
        if (rb.velocity.z < maxspeed)
        {
            rb.AddForce(Vector3.forward * speed);
        }
        // The cast truncates, so z = 12.3 gives segment 2; each new higher segment adds 1 plus the
        // multiplier, so with a multiplier of 3 it adds 4.
        currentZ = (int)(transform.position.z / 5);
        if (currentZ > previousZ)
        {
            previousZ = currentZ;
            ScoreManager.Instance.score++;
            ScoreManager.Instance.score += ScoreManager.Instance.Multiplyier;
        }
        float xMovement = 0;
        // Only Android and iPhone builds steer by tilt; on other platforms xMovement stays 0 and
        // no sideways force is added.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            xMovement = Input.acceleration.x;

        }
        Vector3 pos = Vector3.right * xMovement * 6;
        rb.AddForce(pos * speed);

        if (Input.GetKey(KeyCode.DownArrow))
        {
            rb.AddForce(Vector3.back * speed);
        }
        if (Input.GetKey(KeyCode.Space))
        {
        }
        if (rb.transform.position.x > 8 || rb.transform.position.x < -10)
        {
            Debug.Log("GAME OVER");
            GUIManager.Instance.OnGameOver();

        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "BlueBottle")
        {
            Debug.Log("Value of Counter" + Multipliyer);
            // The shown score is updated before the multiplier grows, and the bottle is removed
            // three seconds later.
            GUIManager.Instance.Score.text = ScoreManager.Instance.score.ToString();
            SoundManager.Instance.PlayBottleCrashSound();
            ScoreManager.Instance.Multiplyier++;
            Destroy(col.gameObject, 3);
        }
        if (col.gameObject.tag == "RedBottle")
        {
            // A red bottle sets the score to zero and the multiplier back to 1.
            ScoreManager.Instance.Multiplyier = 1;
            ScoreManager.Instance.score = 0;
            GUIManager.Instance.Score.text = ScoreManager.Instance.score.ToString();
            SoundManager.Instance.PlayBottleCrashSound();

            Destroy(col.gameObject, 2);
        }
        if (col.gameObject.name == "Enemy")
        {
            // The push depends on which side of the player the Enemy is on when they collide.
            if (col.transform.position.x < transform.position.x)
            {
                rb.AddForce(Vector3.right);
                Destroy(col.gameObject, 3);
            }
        }
        if (col.gameObject.name == "Enemy")
        {
            if (col.transform.position.x > transform.position.x)
            {
                rb.AddForce(Vector3.left);
                Destroy(col.gameObject, 3);
            }
        }
    }

}
