/*
 * Hands this profile's two 47-entry coefficient tables to every component on this object and its
 * children that has a setCd or setCl method.
 */
using UnityEngine;

public class SimNACA_2412 : MonoBehaviour {
	
/// <summary>
/// The values rise from 0 to a peak of 0.244, fall to a low of 0.012 at index 21, rise again to
/// 0.326, and return to 0 at the last entry.
/// </summary>
private float[] Cd = {0.000000f, 0.080000f, 0.150000f, 0.197000f, 0.224000f, 0.240000f, 0.244000f, 0.239000f, 0.226000f, 0.208000f, 0.185000f, 0.159000f, 0.133000f, 0.108000f, 0.084000f, 0.064000f, 0.047000f, 0.034000f, 0.023000f, 0.016000f, 0.013000f, 0.012000f, 0.015000f, 0.020000f, 0.028000f, 0.039000f, 0.052000f, 0.067000f, 0.084000f, 0.103000f, 0.124000f, 0.147000f, 0.173000f, 0.201000f, 0.230000f, 0.257000f, 0.281000f, 0.301000f, 0.316000f, 0.325000f, 0.326000f, 0.320000f, 0.306000f, 0.284000f, 0.230000f, 0.130000f, 0.000000f};

/// <summary>
/// The values cross zero between index 20 (-0.117) and index 21 (0.003), peak at 1.569 at index 38,
/// and return to 0 at both ends.
/// </summary>
private float[] Cl = {0.000000f, -0.6f, -0.85f, -0.993f, -1.107f, -1.185f, -1.23f, -1.247f, -1.238f, -1.206f, -1.154f, -1.084f, -0.998f, -0.9f, -0.795f, -0.687f, -0.578f, -0.466f, -0.352f, -0.235f, -0.117f, 0.003000f, 0.124000f, 0.243000f, 0.359000f, 0.473000f, 0.585000f, 0.694000f, 0.801000f, 0.907000f, 1.010000f, 1.111000f, 1.210000f, 1.306000f, 1.395000f, 1.468000f, 1.523000f, 1.557000f, 1.569000f, 1.556000f, 1.514000f, 1.442000f, 1.335000f, 1.188000f, 1.000000f, 0.6f, 0.0f};


/// <summary>
/// Because the tables are broadcast in Start, receivers that begin before this point see no data.
/// </summary>
void Start() {
	BroadcastMessage("setCd", Cd);
	BroadcastMessage("setCl", Cl);

}
}
