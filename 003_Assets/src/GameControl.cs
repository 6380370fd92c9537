/*
 * Runs one level session. Awake switches the network manager to offline mode when no connection
 * exists. In that case the Start coroutine first joins a local room, then spawns the networked
 * character at the StartPoint, creates a following camera and a controls object, and sets ready.
 * Other scene code reports coins, chests, queries, doors and death through the public methods,
 * which raise the matching events. A bit-flag pause mask stops the level timer while any flag is
 * set, and the Gameplay flag also switches the character's controller.
 */
using Photon;
using DraneTro;
using DraneTro.Async;
using UnityEngine;

public class GameControl : PunBehaviour
{
    public event CoinsAdded coinsAdded;
    public event CheckpointSaved checkpointSaved;
    public event DoorOpened doorOpened;
    public event ChestOpened chestOpened;
    public event ChestClosed chestClosed;
    public event QueryOpened queryOpened;
    public event QueryClosed queryClosed;
    public event CharacterDead characterDead;

    public delegate void CoinsAdded(int coins, Vector3 position);
    public delegate void CheckpointSaved(int id);
    public delegate void DoorOpened();
    public delegate void ChestOpened(int id, Chest.Kind type);
    public delegate void ChestClosed(int id, Chest.Kind type);
    public delegate void QueryOpened(int id);
    public delegate void QueryClosed(int id);
    public delegate void CharacterDead();

    [NotNull]
    public ChestSystem m_chestSystem;

    public CharacterController Character { get; private set; }
    public GetOverIt.Character.CharacterControls CharacterControls { get; private set; }

    public bool ready { get; private set; }

    /// <summary>
    /// Values are powers of two, so several pause reasons can be held at once; e.g. Chest|Query =
    /// 6, and clearing Chest leaves 4, so the game stays paused.
    /// </summary>
    public enum PauseMask
    {
        Gameplay = 1,
        Chest = 2,
        Query = 4,
        Death = 8
    };
    private PauseMask m_pauseMask;
    private float m_timeSeconds;
    private Camera _camera;
    public float time { get { return m_timeSeconds; } }

    private void Awake()
    {
        PvpManager manager = PvpManager.instance;

        //можно было сыграть без аккаунта
        //там может быть скрипт входа
        if (!manager.isConnected)
        {
            Debug.Log("Level loaded without connect. Go offline mode");
            manager.offlineMode = true;
        }
    }

    private System.Collections.IEnumerator Start()
    {
        PvpManager pvpManager = PvpManager.instance;
        if (pvpManager.offlineMode)
        {
            pvpManager.JoinOrCreateRandomRoom("offline");

            // The spawn below happens only once the offline room has been joined.
            yield return new WaitUntil(() => pvpManager.inRoom);
        }

        // The scene must contain a StartPoint; without one FindObjectOfType returns null and the
        // next line throws.
        var startPoint = FindObjectOfType<StartPoint>();
        Vector3 startPosition = startPoint.transform.position;
        Quaternion startRotation = startPoint.transform.rotation;

        GameObject character = PhotonNetwork.Instantiate("CharacterGame", startPosition, startRotation, 0);

        Character = character.GetComponent<CharacterController>();

        InitializeCamera(Character.transform);

        CharacterControls = new GameObject("CharacterControls").AddComponent<GetOverIt.Character.CharacterControls>();
        CharacterControls.Create(_camera, Character);

        // Set only after Character, the camera and CharacterControls exist, so callers of the
        // methods that use them should wait for this flag.
        ready = true;
        pvpManager.Ready();
    }
    
    private void InitializeCamera(Transform characterTransform)
    {
        var mainCameraOriginal = Resources.Load<Camera>("MainCamera");

        // Places the camera at the prefab's own position offset added to the character's position,
        // keeping the prefab's rotation.
        _camera=Instantiate(mainCameraOriginal, mainCameraOriginal.transform.localPosition + characterTransform.position,
            mainCameraOriginal.transform.rotation);

        _camera.GetComponent<CameraFollow>().SetTarget(characterTransform);
    }
    private void OnDestroy()
    {
        PvpManager manager = PvpManager.instance;
        // Only the offline session opened in Start is closed here.
        if (manager.offlineMode)
        {
            manager.LeaveRoomAndDisconnect();
        }
    }

    private void Update()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        if (IsPaused())
            return;

        // Unscaled time keeps the timer independent of Time.timeScale, so it stops only through
        // the pause mask.
        m_timeSeconds += Time.unscaledDeltaTime;
    }

    public bool IsPaused()
    {
        return m_pauseMask != 0;
    }

    public bool IsPaused(PauseMask mask)
    {
        return (m_pauseMask & mask) != 0;
    }

    public void SetPaused(PauseMask mask, bool paused)
    {
        if(paused)
        {
            m_pauseMask |= mask;
        }
        else
        {
            // Only the given bits are removed; e.g. mask 3 (Gameplay|Chest) cleared with Chest
            // gives 1.
            m_pauseMask &= ~mask;
        }

        // Follows the Gameplay bit of the passed mask, not the combined state, so unpausing
        // Gameplay re-enables the controller even while Chest or Query stays set.
        if((mask & PauseMask.Gameplay) != 0)
        {
            if(paused)
            {
                Character.DeactivateController();
            }
            else
            {
                Character.ActivateController();
            }
        }
    }

    public void SetCharacterProfile(CharacterProfile characterProfile)
    {
        Character.SetProfile(characterProfile);
    }

    public void UnlockChest(int chestId)
    {
        m_chestSystem.UnlockById(chestId);
    }

    public void OpenDoor(CharacterController player)
    {
        if (doorOpened != null)
        {
            doorOpened();
        }

        // Win runs half a second after the door listeners are notified.
        Timer.Delayed(0.5f, () =>
        {
            Win(player);
        });
    }

    public void AddCoin(int count, Vector3 atWorldPosotion)
    {
        if(coinsAdded != null)
        {
            // The screen-space conversion is done only when someone has subscribed.
            var position = _camera.WorldToScreenPoint(atWorldPosotion);
            coinsAdded(count, position);
        }
    }

    public void OpenChest(int id, Chest.Kind type)
    {
        if(chestOpened != null)
        {
            chestOpened(id, type);
        }
    }

    public void CloseChest(int id, Chest.Kind type)
    {
        if(chestClosed != null)
        {
            chestClosed(id, type);
        }
    }

    public void OpenQuery(int id)
    {
        if (queryOpened != null)
        {
            queryOpened(id);
        }
    }

    public void CloseQuery(int id)
    {
        if(queryClosed != null)
        {
            queryClosed(id);
        }
    }

    public void Revive()
    {
        Character.GetComponentInChildren<CharacterDeath>().Revive();
    }

    public void OnDead()
    {
        // Input stays off until OnRevive turns it back on.
        CharacterControls.enabled = false;
        if (characterDead != null)
        {
            characterDead();
        }
    }

    public void OnRevive()
    {
        CharacterControls.enabled = true;
    }

    private void Win(CharacterController character)
    {
        character.DeactivateController();
        var anim = character.GetComponentInChildren<WinAnimations>();
        anim.Win();
    }
}
