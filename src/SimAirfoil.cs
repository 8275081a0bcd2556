/*
 * Each physics step, once both coefficient tables have been set by message, computes this
 * surface's aerodynamic force and applies it at its position on the aircraft's Rigidbody. The
 * angle of attack comes from the fuselage airspeed in this surface's local axes, less control and
 * trim angles. Lift and drag coefficients come from linear interpolation in the tables, plus flap,
 * spoiler, aircraft-wide offsets and ground effect. Lift uses air density from SimAtmosphere, with
 * a stall reduction below a set speed.
 */
using UnityEngine;

public class SimAirfoil : MonoBehaviour{
    //Some housekeeping stuff
    public SimAircraft aircraft;
    public SimAtmosphere atmosphere;
    Transform t;
    Rigidbody rigid;
    //Configurable parameters
    public float flap_constant;
    public float spoiler_constant;
    //Configurable parameters through physically variables
    public float wingArea = 0.805f;
    public float alpha_trim;
    public float alpha_control;
    public float groundEffect;
    public bool isEnableGroundEffect = true;
    public float GroundEffectFactor = 0.001f;
    //public storage of simulation outputs
    public float alpha;
    public float lift;
    public float drag;
    public float specifiedStallSpeed;
    //Storage of calculation results
    Vector3 liftVector;
    Vector3 dragVector;
    //data series storage variable
    float[] Cd;
    float[] Cl;
    float maxAlpha = 22;
    
    //Real-time simulation factors
    float fwdFuseAir;
    float fwdWingAir;
    float upWingAir;
    Vector3 vFuseAir;
    Vector3 vWingAir;
    //Real-time calcuation values
    float cl;
    float cd;
    //Configurables
    public bool reverseLiftVector = false;
    public bool noNegativeLift = false;

    void Start(){
        this.t = transform;
        // The Rigidbody is taken from the aircraft in Start, so aircraft.myRigid must be assigned
        // by then.
        this.rigid = aircraft.myRigid;   
    }
    void FixedUpdate () {
        Debug.DrawRay(t.position, liftVector * 0.001f, Color.green);
        Debug.DrawRay(t.position, dragVector * 0.01f, Color.yellow);
        // No force is applied until both setCl and setCd have been called.
        if(Cl != null && Cd != null)
            RunSim();
    }
    void RunSim(){
        //Fetch total fuselage speed and translate to local body coordinate
        vFuseAir = aircraft.vFuseAirSpeed;
        vWingAir = t.InverseTransformDirection(vFuseAir);
        //Probe the forward speed
        fwdWingAir = vWingAir.z;
        //If negative, clip to 0
        if(fwdWingAir < 0){
            fwdWingAir = 0;
        }
        //Probe upward air speed
        upWingAir = vWingAir.y;

        //Calculate Angle of Attack
        alpha = -Mathf.Atan2(upWingAir, fwdWingAir) * Mathf.Rad2Deg - (alpha_control + alpha_trim);

        //Ground effect
        if (aircraft.surfaceFactor != 0 && aircraft.surfaceFactor != 1 && isEnableGroundEffect == true) {
            // Applies only while surfaceFactor is strictly between 0 and 1, that is, below 10
            // units but off the ground. At factor 0.5, with 0.001 and forward 50, this adds 0.1 to
            // cl.
            groundEffect = (1 / aircraft.surfaceFactor) * GroundEffectFactor * fwdWingAir;
        }
        else {
            groundEffect = 0;
        }

        //Look for coefficients
        cl = getCl(alpha) + flap_constant - spoiler_constant * 0.15f + aircraft.airfoils_cl_offset + groundEffect;
        // Flaps add drag by magnitude in either direction. Spoilers add full drag and remove 0.15
        // of their value from lift.
        cd = getCd(alpha) + Mathf.Abs(flap_constant) + spoiler_constant * 1f + aircraft.airfoils_cd_offset;
        //Calculate the lift
        lift = 0.5f * cl * atmosphere.density * fwdWingAir * fwdWingAir * wingArea;


        //Imitate stalling behavior
        if(specifiedStallSpeed > 0 && fwdWingAir <= specifiedStallSpeed){
            // At or below the stall speed, lift drops by 1000 per unit of speed short, floored at
            // 0. Being 2 short removes 2000.
            float lift_loss = (specifiedStallSpeed - fwdWingAir) * 1000;
            if(lift_loss > 0){
                lift -= lift_loss;
                if(lift < 0)
                    lift = 0;
            }
                
        }

        //Disable negative lift
        if(noNegativeLift == true && lift < 0)
            lift = 0;
        
        // Lift acts perpendicular to both the airflow and the surface's right axis. Its magnitude
        // is from forward speed only.
        liftVector = Vector3.Cross(vFuseAir, t.right).normalized * lift;
        if(reverseLiftVector == true)
            liftVector = -liftVector;
        // Drag uses the full airspeed squared, while lift uses only the forward component squared.
        drag = 0.5f * cd * atmosphere.density * vFuseAir.sqrMagnitude * wingArea;
        // With noNegativeLift set, zero lift also removes this surface's drag.
        if(noNegativeLift == true &&  lift == 0)
            drag = 0;
        dragVector = -vFuseAir.normalized * drag;
        rigid.AddForceAtPosition(liftVector + dragVector, t.position);
    }
    //---Data manipulations
    float lookUp(int index, float[] data){
        // The offset of 23 maps −23° to index 0, so each table needs an entry at alpha+23.
        return data[index + 23];        
    }
    //series Interpolation
    float getPoint(float alpha, float[] data){
        // Interpolates between whole degrees. alpha 3.4 gives X0=3 and X1=4, returning Y0 +
        // 0.4·(Y1−Y0).
        float X0 = Mathf.CeilToInt(alpha) - 1;
        float X1 = Mathf.CeilToInt(alpha);
        float Y0 = lookUp((int) X0, data);
        float Y1 = lookUp((int) X1, data);
        float m = Y1 - Y0;
        float C = Y0 - m * X0;
        return (m * alpha + C);
    }
    public void setCd(float[] cd){
        Cd = cd;
    }
    public void setCl(float[] cl){
        Cl = cl;
    }
    float getCl(float alpha){
        // Clamping to ±22 keeps indices within 0..45. At −22, X0 = −23 maps to index 0.
        if(alpha > maxAlpha)
            alpha = maxAlpha;
        if(alpha < -maxAlpha)
            alpha = -maxAlpha;
        return getPoint(alpha, Cl);
    }
    float getCd(float alpha){
        if(alpha > maxAlpha)
            alpha = maxAlpha;
        if(alpha < -maxAlpha)
            alpha = -maxAlpha;
        return getPoint(alpha, Cd);
    }
}
