// Stand-in for the car-physics asset (Realistic Car Controller): the car's numbers, its engine and the touch controller type; no physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public float maxspeed = 160f;
	public float brakeTorque = 2000f;
	public float steerAngle = 40f;
	public int currentGear;
	public float engineRPM;
	public bool engineRunning;

	public void KillOrStartEngine () {
		engineRunning = !engineRunning;
	}
}

public class RCC_MobileButtons : MonoBehaviour {
	// 0 arrow buttons, 1 steering wheel, 2 tilt.
	public int controllerType;

	public void ChangeController (int index) {
		controllerType = index;
	}
}
