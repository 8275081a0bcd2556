// Stand-in for the Photon cloud (no network here): the host plays the server, its lobby and the other players.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonCloud
{
	internal static List<Room> rooms = new List<Room>();

	// False: the next connect fails (OnFailedToConnectToPhoton, then OnDisconnectedFromPhoton).
	public static bool Reachable { get; set; } = true;

	// A room's version null: listed to every version.
	internal static bool Matches(RoomInfo r, string version) { return r.version == null || version == null || r.version == version; }

	internal static Room Find(string name, string version)
	{
		foreach (Room r in rooms) if (r.name == name && Matches(r, version)) return r;
		return null;
	}

	public static void Reset()
	{
		Reachable = true;
		rooms.Clear();
		PhotonNetwork.ResetClient();
	}

	// Connection lost: OnConnectionFail(cause), the room is left, then OnDisconnectedFromPhoton.
	public static void Drop()
	{
		if (!PhotonNetwork.connected) return;
		PhotonNetwork.Send("OnConnectionFail", DisconnectCause.TimeoutDisconnect);
		PhotonNetwork.GoOffline();
		PhotonNetwork.Send("OnDisconnectedFromPhoton", null);
	}

	// A room in the lobby with that many other players (named "peer" + ID); an existing room of that name and version
	// gets that many; 0 players removes a room the local player is not in. Version null: listed to every version.
	public static void AddRoom(string name, int players, int maxPlayers = 10, string version = null)
	{
		Room r = rooms.Find(x => x.name == name && x.version == version);
		if (r == null) { r = new Room(name, version, maxPlayers, true, true); rooms.Add(r); }
		r.maxPlayers = maxPlayers;
		while (Others(r) < players) { int id = r.nextID++; r.players.Add(new PhotonPlayer(false, id, "peer" + id)); }
		for (int i = r.players.Count - 1; i >= 0 && Others(r) > players; i--) if (!r.players[i].isLocal) r.players.RemoveAt(i);
		if (r.playerCount == 0) rooms.Remove(r);
		if (PhotonNetwork.InLobby) PhotonNetwork.Send("OnReceivedRoomList", null);
	}

	static int Others(Room r) { int n = 0; foreach (PhotonPlayer p in r.players) if (!p.isLocal) n++; return n; }

	// A peer joins the local player's room: OnPhotonPlayerConnected(PhotonPlayer).
	public static PhotonPlayer PeerJoin(string name)
	{
		Room r = PhotonNetwork.room;
		if (r == null) { Debug.LogWarning("PhotonCloud: not in a room, " + name + " cannot join."); return null; }
		PhotonPlayer p = new PhotonPlayer(false, r.nextID++, name);
		r.players.Add(p);
		PhotonNetwork.Send("OnPhotonPlayerConnected", p);
		return p;
	}

	// A peer leaves the local player's room: its objects are destroyed, OnMasterClientSwitched if it was the master,
	// and OnPhotonPlayerDisconnected(PhotonPlayer).
	public static void PeerLeave(string name)
	{
		Room r = PhotonNetwork.room;
		PhotonPlayer p = r == null ? null : r.players.Find(x => !x.isLocal && x.name == name);
		if (p == null) { Debug.LogWarning("PhotonCloud: no peer " + name + " in the room."); return; }
		PhotonPlayer master = r.Master;
		r.players.Remove(p);
		foreach (PhotonView v in new List<PhotonView>(PhotonNetwork.views.Values))
			if (v != null && v.owner == p) { PhotonNetwork.views.Remove(v.id); Object.Destroy(v.gameObject); }
		if (master == p) PhotonNetwork.Send("OnMasterClientSwitched", r.Master);
		PhotonNetwork.Send("OnPhotonPlayerDisconnected", p);
	}

	// A peer's PhotonNetwork.Instantiate (the peer joins first if it is not in the room): a view that is not mine,
	// owned by that peer, with data as its instantiationData, then OnPhotonInstantiate.
	public static GameObject PeerSpawn(string prefabPath, Vector3 pos, Quaternion rot, string owner, params object[] data)
	{
		Room r = PhotonNetwork.room;
		if (r == null) { Debug.LogWarning("PhotonCloud: not in a room, nothing spawned."); return null; }
		PhotonPlayer p = r.players.Find(x => !x.isLocal && x.name == owner) ?? PeerJoin(owner);
		return PhotonNetwork.Spawn(prefabPath, pos, rot, p, data == null || data.Length == 0 ? null : data);
	}

	// A peer's serialized state: a reading stream with these values to the view's observed OnPhotonSerializeView.
	public static void PeerState(int viewID, params object[] values)
	{
		PhotonView v;
		if (!PhotonNetwork.views.TryGetValue(viewID, out v) || v == null || v.observed == null) {
			Debug.LogWarning("PhotonCloud: no observed view " + viewID + ".");
			return;
		}
		PhotonNetwork.Serialize(v, new PhotonStream(false, values), new PhotonMessageInfo(v.owner, PhotonNetwork.time, v));
	}

	// The values the local client last wrote for that view in OnPhotonSerializeView (null before the first).
	public static object[] Sent(int viewID)
	{
		PhotonView v;
		return PhotonNetwork.views.TryGetValue(viewID, out v) && v != null ? v.lastSent : null;
	}

	// The rooms in the lobby, "name players/max" (for the host to print).
	public static List<string> Rooms()
	{
		var list = new List<string>();
		foreach (Room r in rooms) list.Add(r.name + " " + r.playerCount + "/" + r.maxPlayers + (r.version == null ? "" : " " + r.version));
		return list;
	}
}
