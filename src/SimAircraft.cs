/*
 * Each physics step, blends the Rigidbody's drag toward body, gear and airbrake coefficients and
 * derives attitude angles, ground and air velocities (world and local) and center of mass. It also
 * finds a tagged sea-level object and measures altitude, vertical speed, height above terrain and
 * a surface factor. SimAirfoil, SimAtmosphere, the control and autopilot scripts read these public
 * values. The GamePause, GameResume and GameRestart messages freeze and restore the body's
 * velocity.
 */
using UnityEngine;

public class SimAircraft : MonoBehaviour {
    //Inspector fields
    public string seaLevelTag = "SeaLevel";
    public float bodyDragCo;
    public float landingGearDrag_coef = 0.025f;
    public float AirbrakeDrag_coef = 0.05f;
    //Helper and reference variables
    public Rigidbody myRigid;
    public Transform transformCG;
    private Transform t;
    private Transform tSeaLevel;
    public Vector3 vWind = Vector3.zero;
    //public in simulation varaibles
    public float airfoils_cl_offset, airfoils_cd_offset;
    public Vector3 vFuseAirSpeed;
    public Vector3 vFuseAirspeedLocal;

    public Vector3 vFuseGndSpeed;
    public Vector3 vFuseGndSpeedLocal;

    public Vector3 vFuseAngular;
    public Vector3 vFuseAngularLocal;

    public float fwdAirspeed;
    public float upAirspeed;
    public float fwdGndspeed;
    public float verticalSpeed;
    public float altitude;
    public float altitudeAGL;
    public LayerMask terrainLayer;
    public float bankAngle;
    public float pitchAngle;
    public SimLandingGear simLandingGear;
    public SimAutoAirBrake simAutoAirbrake;
    public float surfaceFactor;
    RaycastHit hit;
    float prevAltitude;


    //GamePause-GameResume
    Vector3 savedMyVelocity;


    void Start() {
        t = transform;
    }
    void GamePause(){
        // Velocity is saved before freezing so GameResume can restore it. A resume without a prior
        // pause restores zero or a stale value.
        savedMyVelocity = myRigid.velocity;
        myRigid.constraints = RigidbodyConstraints.FreezeAll;
    }
    void GameResume(){
        myRigid.constraints = RigidbodyConstraints.None;
        myRigid.velocity = savedMyVelocity;
    }
    void GameRestart(){
        savedMyVelocity = Vector3.zero;
        myRigid.velocity = savedMyVelocity;
    }
    void SetWind(Vector3 wind){
        // Uses the surfaceFactor from the last physics step, so wind fades near terrain. At 5
        // units above ground, only half the wind applies.
        vWind = wind * surfaceFactor;
    }
    void FixedUpdate () {
        //Modify housekeeping variables
        float drag_from_landingGear;
        float drag_from_Airbrake;
        //Gear
        if(simLandingGear != null){
            if(simLandingGear.gearDown){
                drag_from_landingGear = landingGearDrag_coef;
            }else{
                drag_from_landingGear = 0;
            }
        }else{
            drag_from_landingGear = 0;      
        }

        //Airbrake
        if(simAutoAirbrake != null){
            if(simAutoAirbrake.AirbrakeDeploy){
                drag_from_Airbrake = AirbrakeDrag_coef;
            }else{
                drag_from_Airbrake = 0;
            }
        }
        else{
            drag_from_Airbrake = 0;
        }

        // The lerp factor is fixedDeltaTime·4. With a 0.02 s step it moves 8% of the way per step,
        // so toggling gear or airbrake changes drag gradually.
        myRigid.drag = Mathf.Lerp(myRigid.drag, 
            bodyDragCo + drag_from_landingGear + drag_from_Airbrake, Time.fixedDeltaTime * 4);
        float angleZ = t.eulerAngles.z;
        // eulerAngles are in 0..360. Shifting values above 180 gives −180..180, so 350 becomes
        // −10.
        if(angleZ > 180)
            angleZ -= 360;
        bankAngle = angleZ;

        float angleX = t.eulerAngles.x;
        if(angleX > 180)
            angleX -= 360;
        // Negated so that a nose-up attitude, a negative x rotation in Unity, reads as positive
        // pitch.
        pitchAngle = -angleX;

        vFuseAngular = myRigid.angularVelocity;
        vFuseAngularLocal = t.InverseTransformDirection(vFuseAngular);



        vFuseGndSpeed = myRigid.velocity;

        // Airspeed is the ground velocity less the wind vector, so a wind opposite to motion
        // raises airspeed.
        vFuseAirSpeed = myRigid.velocity - vWind;
        vFuseAirspeedLocal = t.InverseTransformDirection(vFuseAirSpeed);

        vFuseGndSpeedLocal = t.InverseTransformDirection(vFuseGndSpeed);
        // Backward or downward air motion is clipped to 0, so both speeds are never negative.
        fwdAirspeed = Mathf.Max(vFuseAirspeedLocal.z, 0);
        upAirspeed = Mathf.Max(vFuseAirspeedLocal.y, 0);
        fwdGndspeed = vFuseGndSpeedLocal.z;

        // The center of mass is re-read every step, so moving transformCG shifts it live.
        myRigid.centerOfMass = transformCG.localPosition;

        //Cosidering the sea level, get altitude 
        if(tSeaLevel == null){
            //Get sealevel if not present
            GameObject goSeaLevel = GameObject.FindGameObjectWithTag(seaLevelTag);
            if(goSeaLevel){
                tSeaLevel = goSeaLevel.transform;
                prevAltitude = t.position.y - tSeaLevel.position.y;
            }
            // On the step that searches for sea level, altitude and terrain height are skipped.
            // prevAltitude is seeded so the first verticalSpeed is not a jump from 0.
            return;
        }else{
            altitude = t.position.y - tSeaLevel.position.y;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. A 0.1 rise over 0.02 s
            // gives 5 per second.
            verticalSpeed = (altitude - prevAltitude) / Time.deltaTime;
            prevAltitude = altitude;
        }


        //Calculate surface factor
        if(Physics.Raycast(t.position, Vector3.down, out hit, 50000, terrainLayer.value)){
            // If the ray hits nothing on terrainLayer within 50000, altitudeAGL keeps its previous
            // value.
            altitudeAGL = hit.distance;
        }
        // The factor is 0 on the ground and rises linearly to 1 at 10 units of height. At 4 units
        // it is 0.4.
        surfaceFactor = altitudeAGL / 10;
        if(surfaceFactor > 1f)
            surfaceFactor = 1f;
    }
}
