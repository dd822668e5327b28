using UnityEngine;

public class GameSpeed : MonoBehaviour
{ 
    public static GameSpeed instance;

    [SerializeField] private float gameSpeed = 1f;

    public static float gameScaledDeltaTime;

    private void Awake()
    {
        instance = this;
    }

    // Externally-callable
    // Speed Multiplier should be from 0.0 to 1.0, and sets the speed from gameSpeed to 0
    public void SetGameSpeed(float speedMultiplier)
    {
        gameSpeed = 1.0f * speedMultiplier;
    }

    public float GetGameSpeed()
    {
        return gameSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        gameScaledDeltaTime = Time.deltaTime * gameSpeed;
    }

}
