/*
 * Carries passengers in a vehicle. Objects touching the trigger are offered a seat through
 * GetInPermitted; those that answer with PleaseTakeMe are parented to seats, filled from the last
 * one down. Entering the deploy zone starts ReleasePassenger, which places passengers at the
 * deploy spots one second apart and then reports the vehicle empty. UpdateMass keeps the rigidbody
 * mass at empty weight plus one unitWeight per passenger. The flight environment receives
 * TransportableFulled and TransportableEmptied.
 */
using UnityEngine;
using System.Collections;

public class SimTransportable : MonoBehaviour 
{
	public Rigidbody aircraft_rig;
	
	public float VehicleEmptyWeight;
	
	public float unitWeight=100;

	public GameObject flightEnvironment;

	public int availableSeat;

	public int passengerCount;
	
	public string deployZoneName="DeployZone";

	public Transform[] seats;

	public Transform[] deploySpots;

	public ArrayList passengers=new ArrayList();

	bool releasing;
	
	void Start () 
	{
		// Read once here, so any mass set before Start counts as part of the empty weight.
		VehicleEmptyWeight = aircraft_rig.mass;

		flightEnvironment = GameObject.FindGameObjectWithTag("FlightEnvironment");

		availableSeat = seats.Length;

		passengerCount = passengers.Count;
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.name == deployZoneName) 
		{
            // One release at a time: entering again, or through another collider, starts none.
            if (!releasing) BroadcastMessage("ReleasePassenger",other.gameObject);
		} 
		else 
		{
			other.BroadcastMessage("GetInPermitted",gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator ReleasePassenger (GameObject goDeployZone) 
	{
		releasing = true;
		yield return new WaitForSeconds(3f);

		int seatCounter=0;

		for(int i=0; i<passengers.Count;i++)
		{
			GameObject go=(GameObject)passengers[i];
		
			go.transform.parent=goDeployZone.transform;
			
			go.BroadcastMessage("enable",deploySpots[seatCounter],SendMessageOptions.DontRequireReceiver);

			yield return new WaitForSeconds(1f);
			
			seatCounter ++;
			// Wraps to the first spot: five passengers with three spots land on spots 0, 1, 2, 0,
			// 1.
			if(seatCounter >= deploySpots.Length) seatCounter = 0;
		}

		passengers.Clear();
		flightEnvironment.BroadcastMessage("TransportableEmptied");

		availableSeat = seats.Length;
		
		BroadcastMessage("UpdateMass");
		releasing = false;
	}


	void PleaseTakeMe (GameObject source) 
	{
		if(availableSeat>0)
		{
			Transform newSeat = seats[availableSeat-1];
			availableSeat --;

			passengers.Add(source);

			source.BroadcastMessage("disable");
			source.BroadcastMessage("SetMode","Transporting");
			source.transform.parent=newSeat;
			source.transform.localPosition=Vector3.zero;
			source.transform.localEulerAngles=Vector3.zero;

			if(availableSeat == 0) flightEnvironment.BroadcastMessage("TransportableFulled");
		}
		
		BroadcastMessage("UpdateMass");
	}
	
	IEnumerator UpdateMass () 
	{
		passengerCount = passengers.Count;

		// For a quarter second the mass carries five extra units: with unitWeight 100 and two
		// passengers it is empty weight plus 700, then settles at plus 200.
		aircraft_rig.mass = VehicleEmptyWeight + unitWeight * (passengerCount+5);

		yield return new WaitForSeconds(0.25f);

		aircraft_rig.mass = VehicleEmptyWeight + unitWeight * (passengerCount);
	}
}
