/*
 * Tilts a set of objects about z to follow the accelerometer. A tilt must pass 45 degrees to
 * start; once the device is within 20 degrees of upright or nearly flat, the objects snap back to
 * zero and play a punch. Update carries rotated and animated across frames. On the home screen,
 * the static achievementStage counts tilt-and-release cycles toward Rotate720. Start must run
 * before ToggleGyro, which uses the stored instance. The setting is persisted and defaults to on.
 */
using DG.Tweening;
using UnityEngine;

public class GyroRotate : MonoBehaviour
{
	public const string GYRO_SETTING_KEY = "gyro_on";

	public GameObject[] objectsToRotate;

	private static GyroRotate instance;

	private bool rotated;

	private bool animated;

	/// <summary>
	/// Progress toward Rotate720. Stage 1 records the starting side, a flip of side while tilted
	/// advances it, and a release on the flipped side advances it again. A release at stage 8
	/// grants the achievement.
	/// </summary>
	private static int achievementStage;

	private static bool achievementDirectionPositive;

	public static bool gyroMode = false;

	private float minAngle = 45f;

	private float rotatedMinAngle = 20f;

	private float turningRate = 1000f;

	private float power = 7f;

	private void Start()
	{
		instance = this;
		GetState();
	}

	public static void Init()
	{
		achievementStage = 0;
	}

	private void Update()
	{
		if (gyroMode && !animated && Input.acceleration != Vector3.zero)
		{
			Quaternion localRotation = objectsToRotate[0].transform.localRotation;
			Quaternion tiltRotation = Quaternion.LookRotation(Input.acceleration, Vector3.forward);
			// Only z and w are kept, so the target turns about z alone.
			Quaternion targetRotation = new Quaternion(0f, 0f, tiltRotation.z, tiltRotation.w);
			// Limits turning to turningRate degrees per second.
			Quaternion nextRotation = Quaternion.RotateTowards(localRotation, targetRotation, turningRate * Time.deltaTime);
			// Before a tilt starts, the target must lie between 45 and 315 degrees; the narrower
			// 20-degree bound used while rotated gives hysteresis.
			if (!rotated && !(targetRotation.eulerAngles.z < 360f - minAngle && targetRotation.eulerAngles.z > minAngle))
			{
				return;
			}
			bool nearFlat = Mathf.Abs(Input.acceleration.x) < 0.3 && Mathf.Abs(Input.acceleration.y) < 0.3;
			if (!nearFlat && targetRotation.eulerAngles.z < 360f - rotatedMinAngle && targetRotation.eulerAngles.z > rotatedMinAngle)
			{
				rotated = true;
				for (int i = 0; i < objectsToRotate.Length; i++)
				{
					objectsToRotate[i].transform.localRotation = nextRotation;
				}
				if (!AchievementManager.Get(AchievementManager.ActionEvents.Rotate720).Achieved() && ScrollStore.IsHome())
				{
					bool facingPositive = Quaternion.Dot(Quaternion.identity, objectsToRotate[0].transform.rotation) > 0f;
					if (achievementStage == 0)
					{
						achievementStage++;
						achievementDirectionPositive = facingPositive;
					}
					else if (achievementStage % 3 == 0)
					{
						if (achievementDirectionPositive == facingPositive)
						{
							achievementStage++;
						}
						else
						{
							achievementStage = 1;
							achievementDirectionPositive = facingPositive;
						}
					}
					else if (achievementStage % 3 == 1 && achievementDirectionPositive != facingPositive)
					{
						achievementStage++;
					}
				}
				return;
			}
			// Releases when nearly flat or within 20 degrees of upright. A release on the same
			// side that was recorded resets the count.
			if (rotated && ((Mathf.Abs(Input.acceleration.x) < 0.2 && Mathf.Abs(Input.acceleration.y) < 0.2) || targetRotation.eulerAngles.z > 360f - rotatedMinAngle || targetRotation.eulerAngles.z < rotatedMinAngle))
			{
				if (!AchievementManager.Get(AchievementManager.ActionEvents.Rotate720).Achieved() && ScrollStore.IsHome() && achievementStage % 3 == 2)
				{
					if (achievementDirectionPositive == Quaternion.Dot(Quaternion.identity, objectsToRotate[0].transform.rotation) > 0f)
					{
						achievementStage = 0;
					}
					else if (achievementStage / 3 == 2)
					{
						AchievementManager.Get(AchievementManager.ActionEvents.Rotate720).Achieve();
					}
					else
					{
						achievementStage++;
					}
				}
				rotated = false;
				// Blocks Update until a punch completes; the first object's punch to finish clears
				// it.
				animated = true;
				for (int i = 0; i < objectsToRotate.Length; i++)
				{
					Vector3 punch;
					Transform rotate = objectsToRotate[i].transform;
					if (targetRotation.eulerAngles.z < minAngle)
					{
						punch = power * Vector3.forward;
					}
					else
					{
						punch = power * Vector3.back;
					}
					rotate.DOLocalRotate(Vector3.zero, 0.1f).OnComplete(delegate
					{
						rotate.DOPunchRotation(punch, 0.5f, 10, 1f).OnComplete(delegate
						{
							animated = false;
						});
					});
				}
			}
		}
	}

	public static bool ToggleGyro()
	{
		for (int i = 0; i < instance.objectsToRotate.Length; i++)
		{
			instance.objectsToRotate[i].transform.rotation = Quaternion.identity;
		}
		gyroMode = !gyroMode;
		QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.SetBool(GYRO_SETTING_KEY, gyroMode);
		// Deactivating the object also stops Update while gyro mode is off.
		instance.gameObject.SetActive(gyroMode);
		return gyroMode;
	}

	public static bool GetState()
	{
		gyroMode = QUADETRA.QUADETRAExtendedPlayerPrefs.ExtendedPlayerPrefs.GetBool(GYRO_SETTING_KEY, def: true);
		return gyroMode;
	}
}
