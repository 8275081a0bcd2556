/*
 * Hands a pair of 47-entry coefficient tables to the components on this object and its children,
 * and then to each SimAirfoil listed in extAirfoils, so that separate airfoil objects can share
 * the same data.
 */
using UnityEngine;

public class SimNACA_plate : MonoBehaviour {

public SimAirfoil[] extAirfoils;

/// <summary>
/// The lowest value is 0.009 at index 23. The first four entries are held at 0.264 and the last
/// four at 0.275.
/// </summary>
private float[] Cd = {0.264000f, 0.264000f, 0.264000f, 0.264000f, 0.271000f, 0.274000f, 0.272000f, 0.264000f, 0.251000f, 0.235000f, 0.214000f, 0.191000f, 0.166000f, 0.141000f, 0.117000f, 0.095000f, 0.075000f, 0.058000f, 0.043000f, 0.030000f, 0.021000f, 0.014000f, 0.010000f, 0.009000f, 0.011000f, 0.016000f, 0.023000f, 0.034000f, 0.047000f, 0.063000f, 0.081000f, 0.102000f, 0.125000f, 0.150000f, 0.176000f, 0.201000f, 0.224000f, 0.245000f, 0.262000f, 0.275000f, 0.283000f, 0.285000f, 0.282000f, 0.275000f, 0.275000f, 0.275000f, 0.275000f};

/// <summary>
/// The table is point-symmetric about index 23, where it is 0: index 22 is -0.108 and index 24 is
/// 0.108, and it ends at -0.989 and 0.989.
/// </summary>
private float[] Cl = {-0.989000f, -0.989000f, -0.989000f, -0.989000f, -1.109000f, -1.194000f, -1.249000f, -1.275000f, -1.278000f, -1.258000f, -1.218000f, -1.160000f, -1.089000f, -1.003000f, -0.911000f, -0.817000f, -0.721000f, -0.624000f, -0.524000f, -0.423000f, -0.320000f, -0.215000f, -0.108000f, 0.000000f, 0.108000f, 0.215000f, 0.320000f, 0.423000f, 0.524000f, 0.624000f, 0.721000f, 0.817000f, 0.911000f, 1.003000f, 1.089000f, 1.160000f, 1.218000f, 1.258000f, 1.278000f, 1.275000f, 1.249000f, 1.194000f, 1.109000f, 0.989000f, 0.989000f, 0.989000f, 0.989000f};

void Start() {
	BroadcastMessage("setCd", Cd);
	BroadcastMessage("setCl", Cl);

	// Each listed airfoil broadcasts to its own children as well, so any receivers nested under it
	// also get the tables.
	foreach (SimAirfoil extAf in extAirfoils) {
		extAf.BroadcastMessage("setCd", Cd);
		extAf.BroadcastMessage("setCl", Cl);
	}
	
}
}
