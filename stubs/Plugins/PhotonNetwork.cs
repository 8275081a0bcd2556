// Stand-in for the Photon Unity Networking plug-in (no network here): PhotonNetwork, a client of the in-process PhotonCloud.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
	public static int sendRate = 20;
	/// <summary>
	/// sendRate is never read in this stub; in PUN it sets how many packets per second go out.
	/// </summary>
	public static int sendRateOnSerialize = 10;

	static PhotonPlayer local = new PhotonPlayer(true, -1, "");
	static string version;
	static bool connecting, isConnected, joining;
	static Room current;
	static float nextSerialize;
	static int viewNum;
	internal static Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
	static List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
	static PhotonHandler handler;

	public static bool connected { get { return isConnected; } }
	public static Room room { get { return current; } }
	public static PhotonPlayer player { get { return local; } }
	public static string playerName { get { return local.name; } set { local.name = value; } }
	public static bool isMasterClient { get { return local.isMasterClient; } }
	// Server time in seconds with millisecond steps; here the game's unscaled time.
	public static double time { get { return Math.Floor(Time.realtimeSinceStartup * 1000.0) / 1000.0; } }
	public static int countOfRooms { get { return GetRoomList().Length; } }

	// In the lobby: connected, not in a room and not on the way into one.
	internal static bool InLobby { get { return isConnected && current == null && !joining; } }
	internal static string Version { get { return version; } }

	public static RoomInfo[] GetRoomList()
	{
		var list = new List<RoomInfo>();
		if (isConnected) foreach (Room r in PhotonCloud.rooms) if (r.visible && PhotonCloud.Matches(r, version)) list.Add(r);
		return list.ToArray();
	}

	/// <summary>
	/// No server settings are read here, unlike PUN: the answer comes one frame later through
	/// Later, and it fails when PhotonCloud.Reachable is false.
	/// </summary>
	public static void ConnectUsingSettings(string gameVersion)
	{
		if (isConnected || connecting) { Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'."); return; }
		connecting = true;
		version = gameVersion;
		Later(() => {
			if (!connecting) return;
			connecting = false;
			if (!PhotonCloud.Reachable) {
				Send("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
				Send("OnDisconnectedFromPhoton", null);
				return;
			}
			isConnected = true;
			Send("OnConnectedToPhoton", null);
			Send("OnJoinedLobby", null);
			Send("OnReceivedRoomList", null);
		});
	}

	public static void Disconnect()
	{
		if (!isConnected && !connecting) return;
		GoOffline();
		Later(() => Send("OnDisconnectedFromPhoton", null));
	}

	public static void JoinRoom(string roomName)
	{
		if (!InLobby) { Debug.LogError("JoinRoom aborted: You can only join a room while not currently connected/connecting to a room."); return; }
		joining = true;
		Later(() => {
			if (!joining) return;
			joining = false;
			Room r = PhotonCloud.Find(roomName, version);
			if (r == null || !r.open || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers)) { Send("OnPhotonJoinRoomFailed", null); return; }
			Enter(r);
			Send("OnJoinedRoom", null);
		});
	}

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		if (!InLobby) { Debug.LogError("CreateRoom failed. Client is not in the lobby."); return; }
		joining = true;
		Later(() => {
			if (!joining) return;
			joining = false;
			if (PhotonCloud.Find(roomName, version) != null) { Send("OnPhotonCreateRoomFailed", null); return; }
			Room r = new Room(roomName, version, maxPlayers, isOpen, isVisible);
			PhotonCloud.rooms.Add(r);
			Enter(r);
			Send("OnCreatedRoom", null);
			Send("OnJoinedRoom", null);
		});
	}

	static void Enter(Room r)
	{
		local.ID = r.nextID++;
		r.players.Add(local);
		current = r;
	}

	// Leaves the room (its instantiated objects are destroyed, as the plug-in cleans up) and the cloud.
	internal static void GoOffline()
	{
		isConnected = connecting = joining = false;
		if (current == null) return;
		foreach (PhotonView v in views.Values) if (v != null) UnityEngine.Object.Destroy(v.gameObject);
		views.Clear();
		current.players.Remove(local);
		if (current.players.Count == 0) PhotonCloud.rooms.Remove(current);
		current = null;
		local.ID = -1;
	}

	/// <summary>
	/// The group argument is ignored in this stub, while PUN uses it as the instantiation's
	/// interest group.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		return Instantiate(prefabName, position, rotation, group, null);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (current == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
		return Spawn(prefabName, position, rotation, local, data);
	}

	// Clones the registered prefab; its PhotonView gets a view ID of its owner's number range, then OnPhotonInstantiate.
	internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner, object[] data)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null || prefab.GetComponent<PhotonView>() == null) {
			Debug.LogError("PhotonNetwork error: Could not Instantiate the prefab [" + prefabName + "]. Please verify you have this gameobject with a PhotonView in a Resources folder.");
			return null;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView v = go.GetComponent<PhotonView>();
		v.id = owner.ID * 1000 + ++viewNum;
		v.ownerPlayer = owner;
		v.data = data;
		views[v.id] = v;
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, time, v), SendMessageOptions.DontRequireReceiver);
		return go;
	}

	// Sends a message to every active scene object that has a script, as the plug-in does.
	internal static void Send(string method, object arg)
	{
		var seen = new HashSet<GameObject>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.MonoBehaviour))) {
			GameObject go = ((Component)o).gameObject;
			if (go && seen.Add(go)) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The observed component serializes into (writing) or from (reading) the stream.
	internal static void Serialize(PhotonView v, PhotonStream stream, PhotonMessageInfo info)
	{
		Component c = v.observed;
		Transform t = c as Transform;
		if (t != null) {
			if (stream.isWriting) { stream.SendNext(t.localPosition); stream.SendNext(t.localRotation); }
			else { t.localPosition = (Vector3)stream.ReceiveNext(); t.localRotation = (Quaternion)stream.ReceiveNext(); }
			return;
		}
		MethodInfo m = c.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) { Debug.LogError("PhotonView " + v.id + ": the observed " + c.GetType().Name + " has no OnPhotonSerializeView."); return; }
		try { m.Invoke(c, new object[] { stream, info }); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
	}

	static void Later(Action a)
	{
		if (handler == null) {
			GameObject go = new GameObject("PhotonMono");
			go.hideFlags = HideFlags.HideInHierarchy;
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
		pending.Add(new KeyValuePair<int, Action>(Time.frameCount, a));
	}

	// One frame of the plug-in: replies to the requests of earlier frames, then the owned views'
	// OnPhotonSerializeView at sendRateOnSerialize.
	internal static void Tick()
	{
		// Only requests queued in earlier frames run, so every reply arrives at least one frame
		// after its call.
		List<KeyValuePair<int, Action>> now = pending.FindAll(p => p.Key < Time.frameCount);
		pending.RemoveAll(p => p.Key < Time.frameCount);
		foreach (KeyValuePair<int, Action> p in now) p.Value();
		float t = Time.realtimeSinceStartup;
		if (current == null || sendRateOnSerialize <= 0 || t < nextSerialize - 1e-4f) return;
		float interval = 1f / sendRateOnSerialize;
		nextSerialize = t - nextSerialize > interval ? t + interval : nextSerialize + interval;
		foreach (int id in new List<int>(views.Keys)) {
			PhotonView v = views[id];
			if (v == null) { views.Remove(id); continue; }
			if (!v.isMine || v.observed == null || v.synchronization == ViewSynchronization.Off) continue;
			var stream = new PhotonStream(true, null);
			Serialize(v, stream, new PhotonMessageInfo(local, time, v));
			if (stream.Count > 0) v.lastSent = stream.ToArray();
		}
	}

	internal static void ResetClient()
	{
		sendRate = 20; sendRateOnSerialize = 10;
		local = new PhotonPlayer(true, -1, "");
		version = null;
		connecting = isConnected = joining = false;
		current = null;
		nextSerialize = 0; viewNum = 0;
		views.Clear();
		pending.Clear();
	}
}

// The plug-in's hidden per-frame object.
internal class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update() { PhotonNetwork.Tick(); }
}
