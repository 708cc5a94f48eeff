/*
 * Turns per-body-part angle offsets into limits around a HingeJoint2D's current angle.
 * GetAngleLimits classifies a transform by its exact name and picks that part's lower and upper
 * offsets. It flips them for a mirrored parent, shifts them by the joint angle and by the wrapped
 * rotation relative to the connected body, and then wraps each result into -180..180.
 */
using System.Collections.Generic;
using UnityEngine;

public class SPostureData
{
	public static float[] SPINE1_ANGLE_LIMIT = new float[2] { -5, 5 };
	public static float[] SPINE2_ANGLE_LIMIT = new float[2] { -5, 5 };
	public static float[] SPINE3_ANGLE_LIMIT = new float[2] { 2, 2 };
	public static float[] LEG1_ANGLE_LIMIT = new float[2] { -145, 5 };
	public static float[] LEG2_ANGLE_LIMIT = new float[2] { 10, 100 };
	public static float[] FOOT_ANGLE_LIMIT = new float[2] { 10, 35 };
	public static float[] ARM1_ANGLE_LIMIT = new float[2] { -45, 15 };
	public static float[] ARM2_ANGLE_LIMIT = new float[2] { -55, -5 };

	static Dictionary<string, int> np;

	public static float[] GetAngleLimits(Transform tran)
	{
		// Multiplies the relative-rotation term; feet set it to 0, so their limits shift only by
		// the joint angle.
		int negetive = 1;
		float limitLeft = 0;
		float limitRight = 0;
		switch (GetBodyTypeByName(tran.name))
		{
			case BodyType.spine1:
				limitLeft = SPINE1_ANGLE_LIMIT[0];
				limitRight = SPINE1_ANGLE_LIMIT[1];
				break;
			case BodyType.spine2:
				limitLeft = SPINE2_ANGLE_LIMIT[0];
				limitRight = SPINE2_ANGLE_LIMIT[1];
				break;
			case BodyType.spine3:
				limitLeft = SPINE3_ANGLE_LIMIT[0];
				limitRight = SPINE3_ANGLE_LIMIT[1];
				break;
			case BodyType.leg1:
				limitLeft = LEG1_ANGLE_LIMIT[0];
				limitRight = LEG1_ANGLE_LIMIT[1];
				break;
			case BodyType.leg2:
				limitLeft = LEG2_ANGLE_LIMIT[0];
				limitRight = LEG2_ANGLE_LIMIT[1];
				break;
			case BodyType.arm1:
				limitLeft = ARM1_ANGLE_LIMIT[0];
				limitRight = ARM1_ANGLE_LIMIT[1];
				break;
			case BodyType.arm2:
				limitLeft = ARM2_ANGLE_LIMIT[0];
				limitRight = ARM2_ANGLE_LIMIT[1];
				break;
			case BodyType.foot:
				Debug.Log(tran.eulerAngles.z);
				limitLeft = FOOT_ANGLE_LIMIT[0];
				limitRight = FOOT_ANGLE_LIMIT[1];
				negetive = 0;
				break;
			// Unrecognized parts keep 0 and 0, so the result is just the current angle plus the
			// relative term.
			default:
				break;
		}
		float currentAngle = tran.GetComponent<HingeJoint2D>().jointAngle;
		float tranZ = tran.eulerAngles.z;
		float conbodyZ = tran.GetComponent<HingeJoint2D>().connectedBody.transform.eulerAngles.z;
		// A parent mirrored on x negates both offsets, which reverses their order: 10..100 becomes
		// -10..-100.
		if (tran.parent.localScale.x < 0)
		{
			limitLeft = (-limitLeft);
			limitRight = (-limitRight);
		}
		float currentCorrectAngle = CorrectAngle(tranZ - conbodyZ);

		// Example for leg2 (10..100): jointAngle 20, own z 350 and connected z 10 give a relative
		// angle of -20, so the limits stay 10 and 100.
		limitLeft += currentAngle;
		limitRight += currentAngle;
		limitLeft += (currentCorrectAngle * negetive);
		limitRight += (currentCorrectAngle * negetive);
		limitLeft = CorrectAngle(limitLeft);
		limitRight = CorrectAngle(limitRight);
		return new float[] { limitLeft, limitRight };
	}

	/// <summary>
	/// Applies at most one 360 step each way, so inputs within -540..540 land in -180..180; 400
	/// becomes 40.
	/// </summary>
	static float CorrectAngle(float angle)
	{
		if (angle > 180)
		{
			angle -= 360;
		}
		if (angle < -180)
		{
			angle += 360;
		}
		return angle;
	}

	/// <summary>
	/// Matching is exact and case-sensitive; the A and B sides share a type, and an unknown name
	/// logs an error and returns none.
	/// </summary>
	public static BodyType GetBodyTypeByName(string name)
	{
		BodyType type = BodyType.none;
		switch (name)
		{
			case "head":
				type = BodyType.head;
				break;
			case "spine":
				type = BodyType.spine1;
				break;
			case "spine (1)":
				type = BodyType.spine2;
				break;
			case "spine (2)":
				type = BodyType.spine3;
				break;
			case "arm_A":
			case "arm_B":
				type = BodyType.arm1;
				break;
			case "arm_A (1)":
			case "arm_B (1)":
				type = BodyType.arm2;
				break;
			case "leg_A":
			case "leg_B":
				type = BodyType.leg1;
				break;
			case "leg_A (1)":
			case "leg_B (1)":
				type = BodyType.leg2;
				break;
			case "foot_A":
			case "foot_B":
				type = BodyType.foot;
				break;
			default:
				break;
		}
		if (type == BodyType.none)
		{
			Debug.LogError("未识别的部位=>" + name);
		}
		return type;
	}
}
