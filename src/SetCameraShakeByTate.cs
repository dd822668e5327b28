/*
 * Swaps the x and y camera shake amounts in portrait mode, and restores the values captured in
 * Start in landscape mode.
 */
using UnityEngine;

public class SetCameraShakeByTate : TATEModeChangeDetection
{
	[SerializeField]
	private Thinksquirrel.Utilities.CameraShake cShake;

	Vector3 defaultShakeAmount;

	void Start()
	{
		defaultShakeAmount = cShake.shakeAmount;

		OnModeChanged(TATEModeManager.IsPortraitMode());
	}

	public override void SetTATEModeLandscape()
	{
		cShake.shakeAmount = defaultShakeAmount;
	}

	public override void SetTATEModePortrait()
	{
		cShake.shakeAmount = new Vector3(defaultShakeAmount.y, defaultShakeAmount.x, defaultShakeAmount.z);

	}
}
