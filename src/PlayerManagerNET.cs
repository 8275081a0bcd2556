/*
 * Spawns and network-syncs one aircraft per Photon-instantiated manager. On creation the owner
 * spawns a flyable aircraft and other clients spawn an observer, kept as player along with its
 * cached transform, rigidbody and StateSyncNET. The owner streams the aircraft's offset from this
 * manager, its rotation, velocity and sync state. Receivers push each snapshot into a 20-slot
 * buffer that Update extrapolates from. Game messages sent to the manager are relayed to the
 * aircraft, and destroying the manager destroys the aircraft.
 */
using UnityEngine;

public class PlayerManagerNET : Photon.MonoBehaviour
{
    public StateSyncNET targetStateSync;
    public bool isRemote;

    public GameObject playerPrefab;
    public GameObject obsrvrPrefab;
    public GameObject player;

    public Vector3 playerPosition = Vector3.zero;
    private int m_TimestampCount = 0;

    // ALL - Movement
    public Vector3 correctPlayerPos = Vector3.zero;
    public Quaternion correctPlayerRot = Quaternion.identity;

    private Transform playerTransform;
    private Rigidbody playerRigid;

    public Vector3 correctVelocity = Vector3.zero;
    public double m_InterpolationBackTime = 0.1;
    public double m_ExtrapolationLimit = 0.5;
    int lagFrames = 0;

    /// <summary>
    /// One received snapshot; the reader below always records angularVelocity as zero.
    /// </summary>
    internal struct State
    {
        internal double timestamp;
        internal Vector3 pos;
        internal Vector3 velocity;
        internal Quaternion rot;
        internal Vector3 angularVelocity;
    }

    // We store twenty states with "playback" information
    State[] m_BufferedState = new State[20];

    void Start()
    {
        InvokeRepeating("SlowUpdate", 0, 0.25f);
    }

    /// <summary>
    /// Update and OnPhotonSerializeView both depend on the player, transform, rigidbody and
    /// StateSyncNET references cached at the end of this method.
    /// </summary>
    void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        // TAG | INSTANTIATE
        isRemote = !photonView.isMine;
        if (isRemote)
        {
            object[] instantiationData = this.photonView.instantiationData;
            // The first instantiation-data item must name a scene object; the remote copy starts
            // at that object's position, and an unknown name makes Find return null so this line
            // throws.
            transform.position = GameObject.Find((string)instantiationData[0]).transform.position;
        }

        // Appending the view ID gives each manager a distinct name, e.g. view ID 1001 adds the
        // suffix 1001.
        gameObject.name = gameObject.name + photonView.viewID.ID;
        // TAG | SAVE INSTANTIATE
        if (isRemote)
        {
            player = (GameObject)Instantiate(obsrvrPrefab, transform.position, transform.rotation);
            // The observer learns the owning player's name through a SetOwnerName message sent to
            // it and its children.
            player.BroadcastMessage("SetOwnerName", photonView.owner.name);
        }
        else
        {       
            player = (GameObject)Instantiate(playerPrefab, transform.position, transform.rotation);
        }
        targetStateSync = player.GetComponent<StateSyncNET>();
        playerTransform = player.transform;
        playerRigid = player.rigidbody;
    }

    // TAG | SERIALIZE
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // TAG | CLIENT_TRANSLATION
        if (stream.isWriting)
        {

            // Nothing is written until the aircraft exists; the reader always expects four values
            // in this order: offset, rotation, velocity, integer state.
            if(playerTransform)
            {
                // Position goes out as an offset from this manager, and each receiver adds its own
                // manager position back.
                stream.SendNext(playerTransform.rigidbody.position - transform.position);
                stream.SendNext(playerTransform.rigidbody.rotation);
                stream.SendNext(playerTransform.rigidbody.velocity);
                stream.SendNext(targetStateSync.state);
            }

        }
        else
        {
            Vector3 angularVelocity = Vector3.zero;

            // The reading order mirrors the writer's SendNext order; changing one without the
            // other misreads every field.
            Vector3 pos = (Vector3)stream.ReceiveNext() + transform.position;
            Quaternion rot = (Quaternion)stream.ReceiveNext();
            Vector3 velocity = (Vector3)stream.ReceiveNext();
            targetStateSync.state = (int)stream.ReceiveNext();
            //Shift the buffer sideways, deleting state 20
            for (int i = m_BufferedState.Length - 1; i >= 1; i--)
            {
                // Walking from the end downward copies each slot before it is overwritten, so slot
                // 0 becomes free and the old slot 19 is dropped.
                m_BufferedState[i] = m_BufferedState[i - 1];
            }

            // Record current state in slot 0
            State state;
            // info.timestamp is in Photon network time, so Update can subtract it directly from
            // PhotonNetwork.time.
            state.timestamp = info.timestamp;
            state.pos = pos;
            state.velocity = velocity;
            state.rot = rot;
            state.angularVelocity = angularVelocity;
            m_BufferedState[0] = state;
            // Update used slot count, however never exceed the buffer size
            // Slots aren't actually freed so this just makes sure the buffer is
            // filled up and that uninitalized slots aren't used.
            m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
        }
    }
    
    void Update()
    {
        // A remote aircraft waits where it appeared until its first state arrives.
        if (isRemote && m_TimestampCount > 0)
        {
            // Only the newest snapshot, in slot 0, is used.
            State state = m_BufferedState[0];
            float diff = (float)((PhotonNetwork.time) - state.timestamp);
            // The position is dead-reckoned: with velocity (0,0,100) and a snapshot 0.1 s old,
            // aheadPos lies 10 units ahead of the received position.
            Vector3 aheadPos = (state.pos + (state.velocity * diff));
            float lagDistance = Vector3.Distance(playerTransform.rigidbody.position, aheadPos);

            if (lagDistance < 20f)
            {
                // diff doubles as the Lerp fraction, which Vector3.Lerp clamps to 0..1, so a
                // snapshot a second or more old moves the aircraft fully to aheadPos.
                playerTransform.rigidbody.position = Vector3.Lerp(playerRigid.position, aheadPos, diff);
                lagFrames = 0;
            }
            else
            {
                lagFrames++;
                // If the aircraft stays 20 or more units off for 50 consecutive frames, it is
                // placed straight at aheadPos; any frame within 20 units resets the count.
                if (lagFrames >= 50)
                {
                    playerRigid.position = aheadPos;
                    lagFrames = 0;
                }
            }

            // Rotation eases toward the received value at a rate scaled by frame time, while
            // velocity is copied outright so physics carries the aircraft between snapshots.
            playerRigid.rotation = Quaternion.Lerp(playerRigid.rotation, state.rot, Time.deltaTime * 5f);
            playerRigid.velocity = state.velocity;
        }        
    }
    void SlowUpdate()
    {

    }

    void AccelerometerCalibrate()
    {
        // Relays the message to the spawned aircraft and all its children.
        player.BroadcastMessage("AccelerometerCalibrate");
    }

    void GamePause()
    {
        player.BroadcastMessage("GamePause");
    }

    void GameResume()
    {
        player.BroadcastMessage("GameResume");
    }

    void OnDestroy()
    {
        // The aircraft was instantiated as a separate object, so it has to be destroyed explicitly
        // along with the manager.
        Destroy(player);

        Resources.UnloadUnusedAssets();
    }

    void GameRestart(Transform tSpawnSpot)
    {
        if (player)
        {
            // The aircraft is moved to the spawn point's position and rotation before GameRestart
            // is broadcast; nothing happens if no aircraft exists.
            player.transform.position = tSpawnSpot.position;
            player.transform.rotation = tSpawnSpot.rotation;
            player.BroadcastMessage("GameRestart");
        }
    }
}
