using UnityEngine;

/// <summary>
/// Once all particles have died in a system, this will destroy it.
/// </summary>
public class DestroyParticlesOnDeath : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem particles;

	[SerializeField]
	private Poolable cPoolable;

	bool usePoolable;

	private void Awake()
	{

		if (cPoolable != null)
		{
			usePoolable = true;
		}
	}

	private void Update()
	{
		if (!particles.IsAlive())
		{
			if (usePoolable)
			{
				cPoolable.ReturnToPool();
			} else {
				Object.Destroy(gameObject);
			}
			
		}
	}
}
