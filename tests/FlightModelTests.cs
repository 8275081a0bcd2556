/*
 * Flies the H-19 helicopter and the A-1H plane in scene "main" and checks the flight model, the
 * cockpit instruments and the drawn HUD. Fly loads the mission and taps start. The tests then
 * either work the controls through Do's drag, tilt, axis and tap steps, or set the aircraft's
 * state with Put and step frames themselves. They compare SimAircraft fields, needle angles and
 * the GUI labels that Drawn matches. Put and the component lookups need Fly first, since they use
 * the spawned player; one test sets StandIn.FrameTime and a prefab field before Fly, and the
 * online test skips Fly and loads the scene itself from prefs.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FlightModelTests : GameTest
{
	// Scene "main" as the front end leaves it for an offline mission: clearance, then the start panel's tap.
	static GameObject Fly(string aircraft, int mission = 1)
	{
		// Unlike the combat tests' start, this one leaves the fire-rate pref alone, waits 3.2 s
		// before the start tap, and fails at once if no player was tagged.
		LoadMain(AircraftPrefabs.AircraftPath + aircraft, mission);
		Do("wait 3.2", "tap tapStart");
		GameObject player = GameObject.FindGameObjectWithTag(Utils.tagPlayer);
		Assert.NotNull(player);
		return player;
	}

	/// <summary>
	/// localEulerAngles.z lies in 0 to 360, and DeltaAngle from 0 maps it to -180 to 180. A needle
	/// turned 10 degrees back therefore reads -10 rather than 350.
	/// </summary>
	static float Angle(Transform t) { return Mathf.DeltaAngle(0, t.localEulerAngles.z); }

	/// <summary>
	/// GUI items are texts such as "Label: 100%", so the patterns anchor on the Label prefix.
	/// </summary>
	static bool Drawn(string pattern) { return StandIn.GUIItems.Exists(i => Regex.IsMatch(i, pattern)); }

	// Puts the aircraft level, heading north, at that height with that velocity in its own axes, and runs frames.
	static void Put(SimAircraft ac, float y, float fwd, float up, int frames = 2)
	{
		// North is +z, so with identity rotation the body's own forward and up are world +z and
		// +y.
		ac.transform.position = new Vector3(0, y, -300);
		ac.transform.rotation = Quaternion.identity;
		for (int i = 0; i < frames; i++)
		{
			// Velocity and a zero spin are written again before every frame, while position and
			// rotation are set only once. Each frame thus simulates from the same speeds, and the
			// forces read afterwards belong to exactly that airspeed and climb rate.
			ac.myRigid.velocity = new Vector3(0, up, fwd);
			ac.myRigid.angularVelocity = Vector3.zero;
			StandIn.Step();
		}
	}

	[Fact]
	public void HelicopterLiftsOffClimbsTurnsAndLevelsOut()
	{
		GameObject heli = Fly("heli_H-19_player");
		SimAircraft ac = heli.GetComponent<SimAircraft>();
		SimTurbineEngine engine = heli.GetComponentInChildren<SimTurbineEngine>();
		SimHeliRotor rotor = heli.GetComponentInChildren<SimHeliRotor>();
		Transform tail = heli.transform.Find("Stabilizers");
		// The two stabilizer areas are checked to three decimals before anything moves.
		Assert.Equal(2f, tail.Find("HStab").GetComponent<SimAirfoil>().wingArea, 3);
		Assert.Equal(1.5f, tail.Find("Fin").GetComponent<SimAirfoil>().wingArea, 3);
		Do("drag Throttle 0 200", "wait 5");
		Assert.True(engine.engineRPM > 5000, "engine spooled up: " + engine.engineRPM);
		// After 5 s at full throttle, the rotor lift exceeds the weight (mass times 9.81). The
		// helicopter climbs while staying within a metre of z = -450, so it rose without drifting
		// north or south.
		Assert.True(rotor.liftForce > ac.myRigid.mass * 9.81f);
		Assert.True(ac.altitude > 2 && ac.verticalSpeed > 1, "climbing: " + ac.altitude);
		Assert.InRange(heli.transform.position.z, -451f, -449f);

		float heading = heli.transform.eulerAngles.y;
		// Pedal drag, forward tilt and the aileron key at 0.3 are applied together for a second.
		// The signs checked are a negative pitch for nose down and a negative bank for a roll to
		// the right.
		Do("drag Rudder 60 0", "tilt 0 0.5 0", "axis Keyboard Ailerons 0.3", "wait 1");
		Assert.True(Mathf.Abs(Mathf.DeltaAngle(heading, heli.transform.eulerAngles.y)) > 10, "turned by the pedal pad");
		Assert.True(ac.pitchAngle < -3, "tilt forward pitches the nose down: " + ac.pitchAngle);
		Assert.True(ac.bankAngle < -4, "the aileron key rolls it right: " + ac.bankAngle);

		// Centred controls: the rotor levels the fuselage and the yaw stops.
		Do("release", "tilt 0 0 0", "axis Keyboard Ailerons 0", "wait 2");
		Assert.InRange(ac.pitchAngle, -4f, 4f);
		Assert.InRange(ac.bankAngle, -4f, 4f);
		// angularVelocity is in radians per second, so 0.05 allows about 3 degrees per second of
		// yaw.
		Assert.InRange(ac.myRigid.angularVelocity.y, -0.05f, 0.05f);

		// A held pedal key adds to the smoothed pad just as it is.
		Do("axis Keyboard Rudder 0.5", "wait 1");
		// The pedal pad was released above, so the 0.5 read back to two decimals comes from the
		// key alone.
		Assert.Equal(0.5f, heli.GetComponent<SimAircraftControl>().inputRud, 2);
	}

	[Fact]
	public void PlaneRollsOnThrottleAndTakesOff()
	{
		GameObject plane = Fly("plane_A-1H_player");
		SimAircraft ac = plane.GetComponent<SimAircraft>();
		WheelBrake brake = plane.GetComponentInChildren<WheelBrake>();
		SimAutoAirBrake airbrake = plane.GetComponent<SimAutoAirBrake>();
		// Before the throttle moves, the wheel brakes hold full torque and the air brake is out;
		// both let go once the throttle is up.
		Assert.Equal(brake.maxBrakeTorque, brake.targetBrakeTorque);
		Assert.True(airbrake.AirbrakeDeploy);

		// Tilting back by 0.6 holds up elevator during the takeoff roll; later the nose is above 3
		// degrees once airborne.
		Do("drag Throttle 0 200", "tilt 0 -0.6 0", "wait 4");
		SimJetThrust thrust = plane.GetComponentInChildren<SimJetThrust>();
		SimPropAnimation prop = plane.GetComponentInChildren<SimPropAnimation>();
		SuspensionAnimator wheel = plane.GetComponentInChildren<SuspensionAnimator>();
		SimAirfoil wing = plane.transform.Find("Wings/WingL").GetComponent<SimAirfoil>();
		Assert.Equal(0, brake.targetBrakeTorque);
		Assert.False(airbrake.AirbrakeDeploy);
		Assert.True(thrust.thrustForce > 20000, "thrust " + thrust.thrustForce);
		Assert.True(ac.fwdAirspeed > 8, "rolling " + ac.fwdAirspeed);
		Assert.True(wheel.suspensionOutput > 0, "the wheel carries the plane");
		// A turning propeller shows the spinning renderer instead of the static one. Its animation
		// clip plays at propRPM times propAnimationFactor, within 1.
		Assert.True(prop.propSpinRender[0].enabled && !prop.propStaticRender[0].enabled);
		Assert.Equal(prop.propRPM * prop.propAnimationFactor, prop.propAnimation[prop.propAnimationClip.name].speed, 1f);
		Assert.True(wing.lift > 0 && wing.drag > 0);

		Do("wait 8");
		Assert.True(ac.altitude > 3 && ac.verticalSpeed > 1, "airborne: " + ac.altitude);
		Assert.True(ac.pitchAngle > 3, "the elevator raised the nose: " + ac.pitchAngle);
		// Once airborne, the wheel carries nothing, so its suspension output is 0.
		Assert.Equal(0, wheel.suspensionOutput);
		Assert.True(plane.GetComponent<SimFlaps>().flapsDown, "flaps stay down below their speed");
	}

	[Fact]
	public void AutopilotButtonHoldsTheHelicopterAndGivesTheControlsBack()
	{
		GameObject heli = Fly("heli_H-19_player");
		SimAircraft ac = heli.GetComponent<SimAircraft>();
		SimAircraftControl control = heli.GetComponent<SimAircraftControl>();
		SimHeliAutoPilot ap = heli.GetComponentInChildren<SimHeliAutoPilot>();
		Do("drag Throttle 0 200", "wait 5.5");
		// The throttle the pilot set is kept, to compare after the autopilot lets go.
		float pilotThrottle = control.inputThrottle;

		Do("tap tapAuto");
		Assert.True(Drawn("^Label: Auto Pilot ON$"));
		Assert.True(ap.activate);
		// The autopilot takes its height and heading when switched on; the height lies between 2
		// and 12 m here, and setAirSpeed stays 0 below.
		float height = ap.setAGL, heading = ap.setHeading;
		Assert.InRange(height, 2f, 12f);
		Do("wait 2");
		Assert.False(control.enablePilotInput);
		// While the autopilot flies, pilot input is off and the throttle differs from the pilot's.
		Assert.NotEqual(pilotThrottle, control.inputThrottle);
		Assert.InRange(ac.altitude, height - 2, height + 2);
		Assert.InRange(Mathf.DeltaAngle(heading, heli.transform.eulerAngles.y), -3f, 3f);
		Assert.Equal(0, ap.setAirSpeed);

		Do("tap tapAuto", "wait 0.2");
		Assert.True(Drawn("^Label: Auto Pilot OFF$"));
		Assert.False(ap.activate);
		Assert.True(control.enablePilotInput);
		// Switched off, the stored pilot throttle is restored exactly, not merely approximately.
		Assert.Equal(pilotThrottle, control.inputThrottle);
	}

	[Fact]
	public void PlaneAutopilotHoldsSpeedAndHeightOverThePilotsStick()
	{
		GameObject plane = Fly("plane_A-1H_player");
		SimAircraft ac = plane.GetComponent<SimAircraft>();
		SimAircraftControl control = plane.GetComponent<SimAircraftControl>();
		SimPlaneAutoPilot ap = plane.GetComponentInChildren<SimPlaneAutoPilot>();
		Do("drag Throttle 0 100");
		// Half throttle, then a single frame at 300 m and 80 m/s. The forward tilt pushes the
		// stick, yet the elevator input stays inside the autopilot's stick limit while speed,
		// height and heading are held.
		Put(ac, 300, 80, 0, 1);
		Do("tap tapAuto", "tilt 0 0.5 0", "wait 2");
		Assert.True(Drawn("^Label: Auto Pilot ON$"));
		Assert.Equal(ap.setAirSpeed, ac.fwdAirspeed, 2f);
		Assert.InRange(ac.altitude, ap.setAGL - 8, ap.setAGL + 8);
		Assert.InRange(control.inputEle, -ap.limitStickControl, ap.limitStickControl);
		Assert.InRange(Mathf.DeltaAngle(ap.setHeading, plane.transform.eulerAngles.y), -2f, 2f);
	}

	[Fact]
	public void InstrumentsShowTheHelicopterFlight()
	{
		// an update every two frames (times exact in binary) lets the turn needle ease over several
		StandIn.FrameTime = 1f / 32;
		((GameObject)Resources.Load(AircraftPrefabs.AircraftPath + "heli_H-19_player")).GetComponentInChildren<TurnCoordinator>().updatePeriod = 1f / 16;
		// The update period was written on the prefab asset from Resources, and Fly is given the
		// same path, so the spawned helicopter starts with it.
		GameObject heli = Fly("heli_H-19_player", 4);
		SimAircraft ac = heli.GetComponent<SimAircraft>();
		Transform pit = heli.transform.Find("Cockpit");
		Gmeter gmeter = pit.GetComponentInChildren<Gmeter>();
		Do("wait 2");
		// Standing on the ground, the g-meter shows 1 G within 0.1.
		Assert.Equal(1, gmeter.GLoad, 0.1f);
		Do("drag Throttle 0 200", "tilt 0 0.3 0", "wait 4", "drag Rudder 60 0", "wait 1");
		Compass compass = pit.GetComponentInChildren<Compass>();
		// The compass card's y angle turns with the heading, within 5 degrees.
		Assert.Equal(0, Mathf.DeltaAngle(heli.transform.eulerAngles.y, compass.tIndicator.localEulerAngles.y), 5f);
		TurnCoordinator turn = pit.GetComponentInChildren<TurnCoordinator>();
		Assert.True(Mathf.Abs(Angle(turn.tTurnIndicator)) > 1, "turn needle");
		// reversed, the needle shows the heading change of its last update period
		float rate = ac.myRigid.angularVelocity.y * Mathf.Rad2Deg * turn.updatePeriod * turn.turnSense;
		// For a yaw rate of 0.5 rad/s, 0.5 times 57.3 gives 28.6 degrees a second, and times 1/16
		// s gives 1.79 degrees, times turnSense. The needle must read the negative of that within
		// 20 percent, here 0.36 degrees.
		Assert.Equal(-rate, Angle(turn.tTurnIndicator), Mathf.Abs(rate) * 0.2f);
		Do("release", "wait 1");

		ASI asi = pit.GetComponentInChildren<ASI>();
		Assert.True(asi.speed > 2);
		// The ASI angle is the speed in dashes times the table's second entry. With speed 10,
		// UnitPerDash 5 and speedTable[1] at 30, the needle stands at 2 times 30, or 60 degrees.
		// The RPM gauge is checked by the same rule below.
		Assert.Equal(asi.speed / asi.UnitPerDash * asi.speedTable[1], Angle(asi.objIndicator.transform), 1f);
		ALT alt = pit.GetComponentInChildren<ALT>();
		// At 3.28 feet to the metre, the altimeter hand turns -0.36 degrees per foot, one full
		// turn per 1000 ft. 250 ft puts it at -90, and DeltaAngle absorbs the whole turns.
		Assert.Equal(ac.altitude * 3.28f, alt.alt, 2f);
		Assert.Equal(0, Mathf.DeltaAngle(-0.36f * alt.alt, alt.indicator00.localEulerAngles.z), 1f);
		VSI vsi = pit.GetComponentInChildren<VSI>();
		// 196.85 converts m/s to ft/min, and 6000 ft/min is 180 degrees. A climb of 5 m/s is 984
		// ft/min, or 29.5 degrees of needle, within 3.
		Assert.Equal(ac.verticalSpeed * 196.85f / 6000 * 180, Angle(vsi.indicator), 3f);
		Assert.Equal(ac.pitchAngle, pit.GetComponentInChildren<AHI>().pitch, 1f);
		// The improved horizon turns its pitch pivot the opposite way, so its x angle is the
		// negative pitch.
		Assert.Equal(-ac.pitchAngle, Mathf.DeltaAngle(0, pit.GetComponentInChildren<AHI_Improved>().tPitchPivot.localEulerAngles.x), 1f);
		EngineRPM rpm = pit.GetComponentInChildren<EngineRPM>();
		Assert.Equal(rpm.engine.engineRPM / rpm.UnitPerDash * rpm.speedTable[1], Angle(rpm.objIndicator.transform), 2f);
		// With the pad released and the climb still speeding up, the g-meter reads over 1.05.
		Assert.True(gmeter.GLoad > 1.05f, "g-meter: more than 1 G as the climb speeds up");
		Assert.True(pit.Find("Vario/Needle").localEulerAngles.y > 10, "vario shows the climb");

		GPSsimple gps = pit.GetComponentInChildren<GPSsimple>();
		Vector3 home = GameObject.FindGameObjectWithTag("wpHome").transform.position - gps.transform.position;
		// Atan2(x, z) gives the compass bearing of the home offset, clockwise from north (+z)
		// toward east (+x). Subtracting the heading and wrapping into 0 to 360 makes it relative:
		// home due east is 90, and with a heading of 30 that gives 60.
		float bearing = Mathf.Repeat(Mathf.Atan2(home.x, home.z) * Mathf.Rad2Deg - heli.transform.eulerAngles.y, 360);
		Assert.Equal("Home", gps.textTP.text);
		// The distance text keeps its leading space, so the whole string is compared.
		Assert.Equal(" 0.1", gps.textDist.text);
		Assert.Equal(0, Mathf.DeltaAngle(bearing, float.Parse(gps.textBrg.text)), 3f);
		Vector3 v = ac.myRigid.velocity;
		// The track is the compass direction of the velocity, not of the nose, within 5 degrees.
		Assert.Equal(0, Mathf.DeltaAngle(Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg, float.Parse(gps.textTrack.text)), 5f);
		// The chronometer must show between one and nine seconds.
		Assert.Matches("^00:0[1-9]$", pit.GetComponentInChildren<Chronometer>().textLCD.text);

		// The height label is position y in feet, rounded, at 3.28084 feet to the metre.
		Assert.True(Drawn("^Label: " + Mathf.Round(heli.transform.position.y * 3.28084f) + " ft$"));
		// Offline, a target's health and range labels are drawn; the online test below checks that
		// neither appears there.
		Assert.True(Drawn("^Label: 100%$"), "health of a target within range");
		Assert.True(Drawn(@"^Label: \d\.\d\dnm$"), "range of a far target");
		Assert.Equal("Health 100%", Find("txtHealth").GetComponent<TextMesh>().text);

		// With the throttle dragged fully down for a second, the helicopter drops and the g-meter
		// reads under 0.9.
		Do("drag Throttle 0 -400", "wait 1");
		Assert.True(gmeter.GLoad < 0.9f, "g-meter: less than 1 G as the helicopter drops");
	}

	[Fact]
	public void InstrumentNeedlesHoldTheirTableEnds()
	{
		GameObject heli = Fly("heli_H-19_player");
		ASI asi = heli.GetComponentInChildren<ASI>();
		EngineRPM rpm = heli.GetComponentInChildren<EngineRPM>();
		// a first entry other than 0 tells the clamp from a needle left unmoved
		asi.speedTable = new float[] { 20, 40, 60 };
		asi.debug = rpm.debug = true;
		// Speed 0 must hold the needle at the first entry, 20, and a speed far past the table must
		// hold it at the last, 60.
		asi.speed = 0;
		Do("wait 0.2");
		Assert.Equal(20, Angle(asi.objIndicator.transform), 1f);
		asi.speed = 1000;
		// The RPM gauge is driven 20 percent beyond UnitPerDash times its table length. Its last
		// entry is compared after Repeat into 0 to 360, since DeltaAngle would fold an end entry
		// above 180 into a negative angle.
		rpm.speed = rpm.UnitPerDash * rpm.speedTable.Length * 1.2f;
		Do("wait 0.2");
		Assert.Equal(60, Angle(asi.objIndicator.transform), 1f);
		Assert.Equal(rpm.speedTable[rpm.speedTable.Length - 1], Mathf.Repeat(rpm.objIndicator.transform.localEulerAngles.z, 360), 1f);

		// an offset vario needle in a steep sink stays at the sink end
		SimVario vario = heli.GetComponentInChildren<SimVario>();
		// minAngle is offset to -0.2. Raised 300 m and sinking at 20 m/s for 30 frames, the needle
		// must reach the sink end at -maxAngle, within 1 degree.
		vario.minAngle = -0.2f;
		heli.transform.position += Vector3.up * 300;
		for (int i = 0; i < 30; i++)
		{
			heli.rigidbody.velocity = Vector3.down * 20;
			StandIn.Step();
		}
		Assert.Equal(-vario.maxAngle, Mathf.DeltaAngle(0, vario.indicator.localEulerAngles.y), 1f);
	}

	[Fact]
	public void AirfoilTablesHoldTheirEndsAndAddGroundEffectAndPolarOffsets()
	{
		GameObject plane = Fly("plane_A-1H_player");
		SimAircraft ac = plane.GetComponent<SimAircraft>();
		PolarCurveModifier polar = plane.GetComponent<PolarCurveModifier>();
		SimAirfoil wing = plane.transform.Find("Wings/WingL").GetComponent<SimAirfoil>();
		SimAtmosphere air = plane.GetComponent<SimAtmosphere>();
		// At the start, the aircraft carries the polar modifier's first offsets.
		Assert.Equal(polar.cl_offsets[0], ac.airfoils_cl_offset, 0.001f);
		Assert.Equal(polar.cd_offsets[0], ac.airfoils_cd_offset, 0.001f);

		// At 4 m and 40 m/s, surfaceFactor lies between 0.35 and 0.45. Ground effect is 0.001
		// times 40 divided by surfaceFactor, for example 0.04 / 0.4 = 0.1, and both airfoil
		// offsets are 0 in this state.
		Put(ac, 4, 40, 0);
		Assert.InRange(ac.surfaceFactor, 0.35f, 0.45f);
		Assert.Equal(0.001f * 40 / ac.surfaceFactor, wing.groundEffect, 0.01f);
		Assert.Equal(0, ac.airfoils_cl_offset);
		Assert.Equal(0, ac.airfoils_cd_offset);

		// Past maxAlpha (22 degrees) both ways the coefficients stay at the table's end entries.
		float[] cl = { 1.162f, -1.066f }, cd = { 0.265f, 0.231f };
		for (int i = 0; i < 2; i++)
		{
			// Level at 300 m, clear of ground effect, the aircraft moves 40 m/s forward and 40 m/s
			// down or up. The flow then meets the wing at well over 30 degrees, past maxAlpha both
			// ways.
			Put(ac, 300, 40, i == 0 ? -40 : 40);
			Assert.True(Mathf.Abs(wing.alpha) > 30, "alpha " + wing.alpha);
			Assert.Equal(0, wing.groundEffect);
			// q is half the density times the wing area. Lift is divided by q and the square of
			// the airspeed along the wing's own forward axis, and drag by q and the square of the
			// full airspeed, to read back the two coefficients.
			float q = 0.5f * air.density * wing.wingArea, fwd = wing.transform.InverseTransformDirection(ac.vFuseAirSpeed).z;
			Assert.Equal(cl[i], wing.lift / (q * fwd * fwd), 0.02f);
			Assert.Equal(cd[i], wing.drag / (q * ac.vFuseAirSpeed.sqrMagnitude), 0.02f);
		}

		// A north wind of 5 m/s is a headwind heading north: it adds to the airspeed.
		SimWind wind = Find("WindManager").GetComponent<SimWind>();
		wind.windDir = SimWind.WindDirection.North;
		wind.vWindMin = wind.vWindMax = 5;
		// After 40 frames, the wind's z is -5, blowing south, and the airspeed reads 40 plus 5.
		Put(ac, 300, 40, 0, 40);
		Assert.Equal(-5, ac.vWind.z, 3);
		Assert.Equal(45, ac.fwdAirspeed, 1f);
	}

	[Fact]
	public void EngineIdlesAtItsMinimumAndSpoolsDownWhenFailed()
	{
		GameObject heli = Fly("heli_H-19_player");
		SimTurbineEngine engine = heli.GetComponentInChildren<SimTurbineEngine>();
		Do("wait 0.5");
		// Without throttle, the engine settles at engineMinRPM, within 1.
		Assert.Equal(engine.engineMinRPM, engine.engineRPM, 1f);
		float ground = heli.GetComponent<SimAircraft>().altitude;

		// After EngineFailed, full throttle does not restart it. Within a second the RPM falls
		// below 85 percent of the minimum, and the helicopter rises less than 0.3 m.
		engine.gameObject.BroadcastMessage("EngineFailed");
		Do("drag Throttle 0 200", "wait 1");
		Assert.False(engine.engineON);
		Assert.True(engine.engineRPM < engine.engineMinRPM * 0.85f, "spools down under full throttle: " + engine.engineRPM);
		Assert.True(heli.GetComponent<SimAircraft>().altitude < ground + 0.3f, "no lift-off");
	}

	[Fact]
	public void FlapsAirbrakeAndWheelBrakesFollowSpeedAndThrottle()
	{
		GameObject plane = Fly("plane_A-1H_player");
		SimAircraft ac = plane.GetComponent<SimAircraft>();
		SimAutoAirBrake airbrake = plane.GetComponent<SimAutoAirBrake>();
		SimFlaps flaps = plane.GetComponent<SimFlaps>();
		WheelBrake brake = plane.GetComponentInChildren<WheelBrake>();
		Do("drag Throttle 0 200");
		// At full throttle, level at 300 m, the air brake stays in at 100 m/s, comes out at 152,
		// stays out at 145 and goes in at 130. It deploys above a higher speed and retracts below
		// a lower one, with 145 between the two.
		Put(ac, 300, 100, 0);
		Assert.False(airbrake.AirbrakeDeploy);
		Assert.False(flaps.flapsDown, "flaps up above their speed");
		Put(ac, 300, 152, 0);
		Assert.True(airbrake.AirbrakeDeploy, "deployed at its top speed");
		Put(ac, 300, 145, 0);
		Assert.True(airbrake.AirbrakeDeploy, "kept between the two speeds");
		Put(ac, 300, 130, 0);
		Assert.False(airbrake.AirbrakeDeploy, "retracted below the lower speed");

		// At low throttle the air brake comes out even at 40 m/s, the flaps are down, and the
		// wheel brake aims at its minimum torque; at 10 m/s it aims at the maximum.
		Do("release", "drag Throttle 0 -200");
		Put(ac, 300, 40, 0);
		Assert.True(airbrake.AirbrakeDeploy, "deployed at low throttle");
		Assert.True(flaps.flapsDown);
		Assert.Equal(brake.minBrakeTorque, brake.targetBrakeTorque);
		Put(ac, 300, 10, 0);
		Assert.Equal(brake.maxBrakeTorque, brake.targetBrakeTorque);
	}

	[Fact]
	public void GearTogglesByItsButtonAndComesDownOnRestart()
	{
		GameObject plane = Fly("plane_A-1H_player");
		SimLandingGear gear = plane.GetComponent<SimLandingGear>();
		SimAircraft ac = plane.GetComponent<SimAircraft>();
		// lowered again before the raise has finished, the wheels stay out
		Do("tap tapGear", "wait 1", "tap tapGear", "wait 4");
		Assert.True(gear.gearDown);
		Assert.True(gear.gearGOs[0].activeSelf);
		// This time the gear is raised for good. gearDown turns false at once, yet the wheel
		// objects stay active until the retraction ends, within 4.2 s here.
		Do("tap tapGear");
		Assert.False(gear.gearDown);
		Assert.True(gear.gearGOs[0].activeSelf, "the wheels stay out while the gear moves");
		Do("wait 4.2");
		Assert.False(gear.gearGOs[0].activeSelf);
		// With the wheels away and the throttle untouched, the drag is the body's plus the air
		// brake's; the air brake is out at low throttle, as the takeoff test's first checks show.
		Assert.Equal(ac.bodyDragCo + ac.AirbrakeDrag_coef, ac.myRigid.drag, 0.001f);

		// what the mission-failed panel's restart button sends; a second restart leaves the lowered gear down
		for (int i = 0; i < 2; i++)
		{
			// Broadcasting GameRestart to the FlightEnvironment object restarts the mission; 2.5 s
			// later the gear is down with its wheels shown.
			GameObject.FindGameObjectWithTag("FlightEnvironment").BroadcastMessage("GameRestart");
			Do("wait 2.5");
			Assert.True(gear.gearDown);
			Assert.True(gear.gearGOs[0].activeSelf);
		}
	}

	[Fact]
	public void HudMarksShowOnlyTheOwnerOnline()
	{
		// Online play is set through prefs, and the scene is loaded directly with "load main"
		// rather than through Fly. A peer named Bob then joins and spawns a network helicopter at
		// SpawnSpot2.
		PlayerPrefs.SetString(Utils.keyPlayerPrefabPathNetwork, "heli_H-19_player_network");
		PlayerPrefs.SetString(Utils.keyPlayerName, "Me");
		PlayerPrefs.SetInt(Utils.keyMissionIndex, 4);
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		Do("load main", "wait 3.2", "tap tapStart", "peer join Bob", "peer spawn heli_H-19_player_network SpawnSpot2 Bob", "wait 2");
		// Bob's name label is drawn, and no label ends in % or nm, unlike the health and range
		// labels the offline instrument test sees.
		Assert.True(Drawn("^Label: Bob$"));
		Assert.False(Drawn("(%|nm)$"), "no range or health online");
	}
}
