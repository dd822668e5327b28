using UnityEngine;

/// <summary>
/// Use this to destroy objects a set amount of time after they have been activated
/// </summary>
public class DestroyAfterTime : MonoBehaviour
{
	[SerializeField]
	private float delay = 0.1f;

	[SerializeField]
    private bool singleFrame;

	[SerializeField]
    private bool onlyDisable;

	//If it has one, return it to its pool so we don't destroy a pooled object
	[SerializeField]
	private Poolable cPoolable;

    float expiryTime;

    bool expireOnNextFrame;

	private void OnEnable()
	{
        expireOnNextFrame = false;

        if (!singleFrame)
        {
            expiryTime = Time.time + delay;
		}
	}

	private void Update()
	{
        if (singleFrame)
        {
            if (!expireOnNextFrame)
            {
                expireOnNextFrame = true;
                return;
            }
            
            Expire();
		} else {
			if (Time.time >= expiryTime)
			{
                Expire();
			}
		}
	}

    void Expire()
    {
        if (cPoolable != null)
        {
            cPoolable.ReturnToPool();
        }
        else
        {
            if (!onlyDisable)
            {
                Object.Destroy (gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        
    }
}
