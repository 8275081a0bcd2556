// Stand-in for the Photon Unity Networking plug-in (no network here): its views, players, streams, rooms and enums.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum DisconnectCause
{
	SecurityExceptionOnConnect = 1022, ExceptionOnConnect = 1023, Exception = 1026, InternalReceiveException = 1039,
	TimeoutDisconnect = 1040, DisconnectByServer = 1041, DisconnectByServerUserLimit = 1042, DisconnectByServerLogic = 1043,
	InvalidRegion = 32756, MaxCcuReached = 32757
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public enum ViewSynchronization { Off, ReliableDeltaCompressed, Unreliable, UnreliableOnChange }

public class PhotonPlayer
{
	public string name { get; set; }
	public int ID { get; internal set; }
	public bool isLocal { get; private set; }

	internal PhotonPlayer(bool local, int id, string name) { isLocal = local; ID = id; this.name = name; }

	public bool isMasterClient { get { Room r = PhotonNetwork.room; return r != null && r.Master == this; } }

	public override string ToString() { return "#" + ID.ToString("00") + " '" + name + "'"; }
}

public class RoomInfo
{
	internal string version;
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int nextID = 1;

	public string name { get; internal set; }
	public int playerCount { get { return players.Count; } }
	public int maxPlayers { get; internal set; }
	public bool open { get; internal set; }
	public bool visible { get; internal set; }

	public override string ToString() { return "Room: '" + name + "' visible: " + visible + " open: " + open + " max: " + maxPlayers + " count: " + playerCount; }
}

public class Room : RoomInfo
{
	internal Room(string name, string version, int maxPlayers, bool open, bool visible)
	{
		this.name = name; this.version = version; this.maxPlayers = maxPlayers; this.open = open; this.visible = visible;
	}

	// The master client is the player with the lowest ID in the room (the creator while it stays).
	internal PhotonPlayer Master
	{
		get { PhotonPlayer m = null; foreach (PhotonPlayer p in players) if (m == null || p.ID < m.ID) m = p; return m; }
	}
}

public class PhotonViewID
{
	public int ID { get; private set; }
	public PhotonPlayer owner { get; private set; }

	internal PhotonViewID(int id, PhotonPlayer owner) { ID = id; this.owner = owner; }

	public override string ToString() { return ID.ToString(); }
}

/// <summary>
/// This view has no RPC method, unlike PUN's PhotonView, whose RPC sends a named method call with
/// arguments to the chosen PhotonTargets.
/// </summary>
public class PhotonView : Photon.MonoBehaviour
{
	public Component observed;
	public ViewSynchronization synchronization = ViewSynchronization.ReliableDeltaCompressed;

	internal int id;
	internal PhotonPlayer ownerPlayer;
	internal object[] data;
	internal object[] lastSent;

	public PhotonViewID viewID { get { return new PhotonViewID(id, ownerPlayer); } }
	public PhotonPlayer owner { get { return ownerPlayer; } }
	public bool isMine { get { return ownerPlayer != null && ownerPlayer == PhotonNetwork.player; } }
	public object[] instantiationData { get { return data; } }
}

/// <summary>
/// This stream has only SendNext and ReceiveNext, without PUN's Serialize(ref value) methods, which
/// write the value when writing and overwrite it when reading.
/// </summary>
public class PhotonStream
{
	readonly List<object> data;
	int next;

	internal PhotonStream(bool write, object[] values)
	{
		isWriting = write;
		data = values == null ? new List<object>() : new List<object>(values);
	}

	public bool isWriting { get; private set; }
	public bool isReading { get { return !isWriting; } }
	public int Count { get { return data.Count; } }

	public void SendNext(object obj)
	{
		if (!isWriting) { Debug.LogError("Error: you cannot write/send to a stream that is in reading mode!"); return; }
		data.Add(obj);
	}

	public object ReceiveNext()
	{
		if (isWriting) { Debug.LogError("Error: you cannot read this stream that you are writing!"); return null; }
		return data[next++];
	}

	internal object[] ToArray() { return data.ToArray(); }
}

public class PhotonMessageInfo
{
	readonly double stamp;
	public PhotonPlayer sender;
	public PhotonView photonView;

	internal PhotonMessageInfo(PhotonPlayer sender, double timestamp, PhotonView view) { this.sender = sender; stamp = timestamp; photonView = view; }

	public double timestamp { get { return stamp; } }

	public override string ToString() { return string.Format("[PhotonMessageInfo: player='{1}' timestamp={0}]", timestamp, sender); }
}
