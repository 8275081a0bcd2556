using UnityEngine;
[ExecuteInEditMode]

public class SimAreaCalc : MonoBehaviour {
  //Connected airfoils
  public SimAirfoil verAirfoil;
  public SimAirfoil horAirfoil;
  //Geometry
  public BoxCollider coll;
    /// <summary>
    /// Runs in the editor as well as in play because of ExecuteInEditMode.
    /// </summary>
    void Update () {
    }
}
