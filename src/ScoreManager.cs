using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int score = 1;
    public string GameScores;
    public int Multiplyier = 1;
    private static ScoreManager instance;
    public static ScoreManager Instance
    {
        get { return instance; }
    }
    // Start is called before the first frame update
    void Awake()
    {
        instance = this;    
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
