// Stand-in for Photon PUN classic: offline mode works, Connect answers connected, and a room holds only the local player.
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Generic.Dictionary<object, object>
    {
    }
}

namespace Photon
{
    /// <summary>
    /// PhotonNetwork calls these on every active PunBehaviour.
    /// </summary>
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
        }
    }
}

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    // Events from other players; nobody else ever joins, so it is never raised.
    public static EventCallback OnEventCall;

    private static bool m_connected;
    private static bool m_offlineMode;

    public static readonly PhotonPlayer player = new PhotonPlayer();
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static bool connected { get { return m_offlineMode || m_connected; } }
    // The only player in a room is its master.
    public static bool isMasterClient { get { return m_offlineMode || inRoom; } }
    public static PhotonPlayer[] playerList { get { return inRoom ? new[] { player } : new PhotonPlayer[0]; } }

    /// <summary>
    /// Offline, rooms are made locally at once; switching it off leaves the offline room.
    /// </summary>
    public static bool offlineMode
    {
        get { return m_offlineMode; }
        set
        {
            m_offlineMode = value;
            if (!value) room = null;
        }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        m_connected = true;
        return true;
    }

    // Leaves the room too; offline, it ends offline mode.
    public static void Disconnect()
    {
        m_connected = false;
        offlineMode = false;
    }

    /// <summary>
    /// Offline this makes a room and joins it. Online no room is ever open, since nobody else plays,
    /// so every PunBehaviour gets OnPhotonRandomJoinFailed.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (m_offlineMode) return CreateRoom(null, null, null);
        foreach (var behaviour in Object.FindObjectsOfType<Photon.PunBehaviour>())
            behaviour.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        room = new Room();
        player.ID = 1;
        return true;
    }

    /// <summary>
    /// The Resources prefab, copied at the place, its PhotonView owned by the local player.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        var instance = Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
        foreach (var view in instance.GetComponents<PhotonView>()) view.owner = player;
        return instance;
    }

    // Sent to the others in the room, and there are none.
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        return inRoom;
    }
}

public class PhotonPlayer
{
    public int ID { get; internal set; } = -1;
    public Hashtable CustomProperties { get; } = new Hashtable();

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var property in propertiesToSet) CustomProperties[property.Key] = property.Value;
    }
}

public class Room
{
    public bool IsVisible { get; set; } = true;
}

public class RoomOptions
{
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
}

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
}

public class PhotonView : MonoBehaviour
{
    public PhotonPlayer owner { get; internal set; }
}
