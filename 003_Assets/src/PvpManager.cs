using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The game's link to the Photon server, kept across scenes: connecting, matchmaking by room type,
/// and leaving.
/// </summary>
public class PvpManager : Photon.PunBehaviour
{
    private const string m_roomTypeKey = "type";
    private static PvpManager s_instance;
    private string m_roomType;

    /// <summary>
    /// Made on first use and kept across scene loads, so a level's Awake finds it.
    /// </summary>
    public static PvpManager instance
    {
        get
        {
            if (s_instance == null)
            {
                var go = new GameObject("PvpManager");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<PvpManager>();
            }
            return s_instance;
        }
    }

    public bool isConnected { get { return PhotonNetwork.connected; } }
    public bool inRoom { get { return PhotonNetwork.inRoom; } }
    public bool offlineMode { get { return PhotonNetwork.offlineMode; } set { PhotonNetwork.offlineMode = value; } }

    public void Connect()
    {
        PhotonNetwork.ConnectUsingSettings(Application.version);
    }

    /// <summary>
    /// Joins an open room of that type ("offline", "pvp", "race"); with none, one is created.
    /// </summary>
    public void JoinOrCreateRandomRoom(string roomType)
    {
        m_roomType = roomType;
        PhotonNetwork.JoinRandomRoom(new Hashtable { { m_roomTypeKey, roomType } }, 0);
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        var options = new RoomOptions
        {
            CustomRoomProperties = new Hashtable { { m_roomTypeKey, m_roomType } },
            CustomRoomPropertiesForLobby = new[] { m_roomTypeKey }
        };
        PhotonNetwork.CreateRoom(null, options, null);
    }

    /// <summary>
    /// Tells the room the local player's character is spawned.
    /// </summary>
    public void Ready()
    {
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "ready", true } });
    }

    // Disconnecting leaves the room too.
    public void LeaveRoomAndDisconnect()
    {
        PhotonNetwork.Disconnect();
    }
}
