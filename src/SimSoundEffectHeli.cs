/*
 * Sets the pitch of the engine, inside and outside audio sources from engine, rotor and blade
 * load, each expressed as a fraction of its maximum. The maximums repeat SimHeliRotor's formulas
 * at full throttle and full engine RPM. The gear ratio and the engine maximum are read once in
 * Start.
 */
using UnityEngine;

public class SimSoundEffectHeli : MonoBehaviour {

public SimAirfoil rotorAirfoil;
public SimAtmosphere atmosphere;
public SimTurbineEngine turbineEngine;
public SimHeliRotor rotorSimulator;
public AudioSource audioINSIDE;
public AudioSource audioOUTSIDE;
public AudioSource audioENGINE;

public float maxLiftForce = 0;
public float maxEngineRPM = 0;
public float rotorGearRatio = 0;

public float enginePercent = 0;
public float rotorPercent = 0;
public float bladePercent = 0;

void Start () {
	rotorGearRatio = rotorSimulator.gearRatio;
	maxEngineRPM = turbineEngine.engineMaxRPM;
}

void Update () {
	// This is the rotor's lift formula with throttle 1 and the engine at maximum, recomputed each
	// frame because air density can change.
	maxLiftForce = maxEngineRPM * rotorSimulator.liftFactor * 1.0f * atmosphere.density;
	
	// speed of rotor is no more than RPM of gear, no need to use two different scale
	
	enginePercent = turbineEngine.engineRPM / maxEngineRPM;
	// The divisor equals the rotor's RPM cap, so this reaches 1 at the cap.
	rotorPercent = rotorSimulator.RotorRPM / (rotorGearRatio * maxEngineRPM);
	bladePercent = (rotorSimulator.liftForce + rotorAirfoil.lift) / maxLiftForce;


	audioENGINE.pitch = enginePercent;
	// Both cabin sources use the mean of rotor and blade load, e.g. (0.8 + 0.6) / 2 = 0.7.
	audioINSIDE.pitch = (rotorPercent + bladePercent)/2;
	audioOUTSIDE.pitch = (rotorPercent + bladePercent)/2;
}
}
