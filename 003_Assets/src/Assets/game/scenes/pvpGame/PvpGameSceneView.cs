/*
 * Runs one online race scene. The view shows status text, a countdown and the local player's
 * progress, while a state machine moves through four phases: waiting for players, a pre-start
 * countdown, play and a short wind-down. The master client drives the phases by polling the room
 * and raising one-byte Photon events; other clients run a mirror machine that advances only when
 * those events arrive. Both machine kinds share the same callbacks here: OnGameBegin starts the
 * traps, IsGameComplete reports progress and returns the door flag, and OnGameComplete opens the
 * result screen. PvpTimer counts seconds down each frame and feeds the displayed timer.
 */
using System;
using System.Linq;
using Assets.game.model.shared.award;
using Assets.game.scenes.game;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.views.game;
using Assets.game.views.pvpGame;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Tweens;
using DraneTro.Unity;
using GetOverIt.Trap;
using UnityEngine;
using static UnityEngine.Object;

namespace Assets.game.scenes.pvpGame
{
    class PvpGameSceneView : SingleViewScene<Assets.game.views.pvpGame.PvpGameView, IPvpGame>
    {
        /// <summary>
        /// Status text bound to the view; the state machine overwrites it on each phase change
        /// through the delegate given to Listen.
        /// </summary>
        IMutableAtom<string> _status = Atom.Value("Ожидание сервера");
        /// <summary>
        /// Seconds left on the current countdown as pushed by PvpTimer; starts at 0.
        /// </summary>
        IMutableAtom<int> _timer = Atom.Value(0);

        GameControl _game;
        PhotonView _player;
        Transform _startPoint;
        Transform _endPoint;
        /// <summary>
        /// Set once by the GameControl door event; the host and client Playing loops poll it
        /// through IsGameComplete to detect the end of the race.
        /// </summary>
        bool _doorIsOpened;
        /// <summary>
        /// Either the host or the client machine, chosen by whether this peer is the master client.
        /// </summary>
        IPvpStateMachine _stateMachine;

        public PvpGameSceneView(PvpGameBundle bundle)
        {
            SetHeader(new HeaderState { back = false, footer = false, gold = false, settings = false, ticket = false });
            // The joystick lambda reads _game only when it is invoked, so it works even though
            // _game is assigned later in Initialize. The last action opens the control-mode
            // chooser and reapplies the mode once it returns.
            CreateView(Defines.UI.PvpGame, new PvpGame(
                new GameJoystickViewModel(p => _game.CharacterControls.SetPositionJoystick(p)),
                _status,
                _timer,
                Quit,
                () => router.OpenChooseGameControl().Then(UpdateControlMode)));

            // Both machine kinds get the same timing and player-count settings, so host and client
            // countdowns have equal lengths.
            var settings = LevelsDb.Load().Settings;

            if (PhotonNetwork.isMasterClient)
                _stateMachine = new PvpGameStateMachine(settings, OnGameBegin, IsGameComplete, OnGameComplete, v => _timer.value = v);
            else
                _stateMachine = new PvpGameStateMachineClient(settings, OnGameBegin, IsGameComplete, OnGameComplete, v => _timer.value = v);

            // Listen has to come before Start: both machines' Start methods call the status
            // delegate right away, and that delegate is null until Listen sets it.
            _stateMachine.Listen(v => _status.value = v);
            _stateMachine.Start();

            Initialize();
        }

        private GameControlMode gameControlMode
        {
            get
            {
                // Defaults to Joystick when nothing has been saved; setting the property
                // stores the value and reapplies it right away.
                return (GameControlMode) PlayerPrefs.GetInt(GameScene.PREFS_CONTROL_MODE_KEY, (int) GameControlMode.Joystick);
            }
            set
            {
                PlayerPrefs.SetInt(GameScene.PREFS_CONTROL_MODE_KEY, (int) value);
                UpdateControlMode();
            }
        }

        private void Initialize()
        {
            // Scene objects are looked up once. The door subscription is removed again either in
            // OnDoorOpened or in OnDrop.
            _game = FindObjectOfType<GameControl>();
            _game.doorOpened += OnDoorOpened;
            _startPoint = FindObjectOfType<StartPoint>().transform;
            _endPoint = FindObjectOfType<FinishPoint>().transform;
            // Picks the PhotonView owned by the local player; its transform is the one measured
            // for progress. LINQ First throws if no view in the scene has that owner.
            _player = FindObjectsOfType<PhotonView>().First(x => x.owner.ID == PhotonNetwork.player.ID);

            // Traps stay frozen while players gather and count down; OnGameBegin starts them
            // again.
            foreach (var trap in FindObjectsOfType<TrapAnimated>())
            {
                trap.Stop();
            }

            UpdateControlMode();
        }

        private void OnGameBegin()
        {
            if (PhotonNetwork.isMasterClient)
            {
                // Done on the master only; hiding the room keeps it out of the lobby room list
                // once the race has started.
                PhotonNetwork.room.IsVisible = false;
            }
            
            foreach (var trap in FindObjectsOfType<TrapAnimated>())
            {
                trap.Play();
            }
        }

        private bool IsGameComplete()
        {
            // Runs on each poll of the Playing loop, so it also updates the progress bar before
            // returning the door flag.
            view.Progress(GetLocalPlayerProgress());
            return _doorIsOpened;
        }

        private float GetLocalPlayerProgress()
        {
            // InverseLerp works on x only and clamps to 0..1. With start x 0, finish x 100 and
            // player x 25 the result is 0.25; a player behind the start reads 0, and one past the
            // finish reads 1.
            return Mathf.InverseLerp(_startPoint.position.x, _endPoint.position.x, _player.transform.position.x);
        }

        private void OnDoorOpened()
        {
            D.Log("Door is opened");
            _doorIsOpened = true;
            // Unsubscribes after the first opening, so later door events change nothing.
            _game.doorOpened -= OnDoorOpened;
        }

        private void OnGameComplete()
        {
            // Always passes position 0, so the result bundle is not a win and carries rating 0 and
            // no gold.
            OnGameOver(0);
        }

        protected override void OnDrop()
        {
            // Turns collisions between objects on the Player layer back on when the scene is
            // dropped, then leaves the Photon room.
            var layer = LayerMask.NameToLayer("Player");
            Physics.IgnoreLayerCollision(layer, layer, false);
            var manager = PvpManager.instance;
            manager.LeaveRoomAndDisconnect();
            // Removing the handler a second time does nothing if OnDoorOpened already removed it.
            _game.doorOpened -= OnDoorOpened;
            base.OnDrop();
        }

        protected override void OnBack()
        {
            //Ничего не делать
        }

        public Future Load(ProgressHandler progress)
        {
            // Nothing is loaded here: the loop condition is false on its very first check.
            return Future.DoWhile(() => false);
        }

        private void UpdateControlMode()
        {
            // Reads the saved mode from PlayerPrefs on each call; the joystick widget is visible
            // only in Joystick mode.
            _game.CharacterControls.UpdateControlMode(gameControlMode);
            view.joystick.SetVisible(gameControlMode == GameControlMode.Joystick);
        }

        private void Quit()
        {
            // Stopping first ends every polling loop of the machine and its timer before the
            // result screen opens.
            _stateMachine.Stop();
            OnGameOver(0);

            if (PhotonNetwork.connected)
            {
                PhotonNetwork.Disconnect();
                PhotonNetwork.offlineMode = true;
            }
        }

        private void OnGameStart()
        {
            _status.value = "Доберитесь до финиша";
        }


        private void OnGameOver(int position)
        {
            _status.value = "Игра окончена";

            // Index position-1 maps places 1 to 4, so place 2 gives rating 15 and 40 gold.
            // Position 0, which both callers here pass, is not a win and yields rating 0 and an
            // empty award array.
            var ratings = new[] { 20, 15, 10, 5 };
            var goldAwards = new[] { 50, 40, 30, 20 };

            var isWin = position > 0;

            var bundle = new PvpGameResultBundle
            {
                isWin = isWin,
                position = position,
                rating = isWin ? ratings[position-1] : 0,
                awards = isWin ? new [] { AwardDef.NewGoldAward(goldAwards[position-1]) } : new AwardDef[0]
            };
            router.OpenPvpGameResult(bundle);
        }
    }

    /// <summary>
    /// Host side of the race flow. Each phase is a polling function run through Future.DoWhile:
    /// returning true keeps it polling, and returning false ends it once the next phase has been
    /// queued. Every phase first checks _running, so Stop ends the chain. Phase changes are sent to
    /// the room as event 0 carrying a single byte: 1 for countdown, 2 for play, 3 for end.
    /// </summary>
    public class PvpGameStateMachine : IPvpStateMachine
    {
        /// <summary>
        /// Serializable so the values can be edited in Unity. Timer values are seconds, counted
        /// down by PvpTimer using Time.deltaTime.
        /// </summary>
        [Serializable]
        public class Settings
        {
            [Header("Players")] 
            public int MinPlayersCount = 2;
            public int MaxPlayersCount = 4;

            [Header("Timer")]
            public int TimeWaitForOther = 10;
            public int TimeWaitAfterEnd = 5;
            public int TimeWaitForPlaying = 300;
        }

        readonly Settings _settings;
        readonly Action _onBegin;
        readonly Func<bool> _isComplete;
        readonly Action _onComplete;
        readonly PvpTimer _timer;

        Action<string> _setState;
        bool _running;

        public PvpGameStateMachine(Settings settings, Action onBegin, Func<bool> isComplete, Action onComplete, Action<int> onTimer)
        {
            _settings = settings;
            _onBegin = onBegin;
            _isComplete = isComplete;
            _onComplete = onComplete;
            _timer = new PvpTimer(onTimer);
        }

        public void Listen(Action<string> setState)
        {
            _setState = setState;
        }

        void Unlisten()
        {
            _setState = null;
        }

        public void Start()
        {
            _setState("Ожидание игроков...");
            _running = true;
            // Closed here for waiting and countdown, then opened again when the play phase begins.
            PvpBlock.Load().Close();
            Future.DoWhile(WaitForPlayers);
        }

        public void Stop()
        {
            _running = false;
            _timer.Destroy();
        }

        bool WaitForPlayers()
        {
            if (!_running) return false;

            // Counts every player in the room, this one included.
            var active = PhotonNetwork.playerList.Length;

            D.Log("[PvpGameStateMachine]", "WaitForPlayers", active);

            // With MinPlayersCount 2, a lone host keeps polling here, and the second player to
            // join triggers the countdown.
            if (active < _settings.MinPlayersCount)
                return true;

            Send(1);
            _timer.Start(_settings.TimeWaitForOther);
            _setState("Отсчет до начала игры");
            Future.DoWhile(WaitForStart);

            return false;
        }

        private void Send(byte value)
        {
            var content = new []{ value };
            // Event code 0 with reliable delivery; the client machine ignores every other code and
            // reads only the first byte.
            PhotonNetwork.RaiseEvent(0, content, true, RaiseEventOptions.Default);
        }

        bool WaitForStart()
        {
            if (!_running) return false;

            D.Log("[PvpGameStateMachine]", "WaitForStart");

            var active = PhotonNetwork.playerList.Length;

            // Play starts when the room reaches MaxPlayersCount or the countdown runs out,
            // whichever comes first; with the defaults, that is 4 players or 10 seconds.
            if (active < _settings.MaxPlayersCount && !_timer.Complete)
                return true;

            Send(2);
            _onBegin();
            _setState("Игра");
            // TimeWaitForPlaying only drives the displayed timer; the phase ends when _isComplete
            // returns true, not when this timer reaches zero.
            _timer.Start(_settings.TimeWaitForPlaying);

            PvpBlock.Load().Open();
            Future.DoWhile(Playing);

            return false;
        }

        bool Playing()
        {
            if (!_running) return false;

            D.Log("[PvpGameStateMachine]", "Playing");

            if (!_isComplete())
                return true;

            Send(3);
            _setState("Игра окончена");

            // After the end message, the result waits TimeWaitAfterEnd seconds (5 by default).
            _timer.Start(_settings.TimeWaitAfterEnd);
            Future.DoWhile(End);

            return false;
        }

        bool End()
        {
            if (!_running) return false;

            D.Error("[PvpGameStateMachine]", "END");

            if (!_timer.Complete)
                return true;

            // Drops the status delegate, fires the completion callback once, then ends the timer
            // loop.
            Unlisten();
            _onComplete();
            _timer.Destroy();

            return false;
        }
    }

    /// <summary>
    /// Client mirror of PvpGameStateMachine. It never counts players or sends events, and it moves
    /// between phases only when event 0 arrives from the host with byte 1, 2 or 3. Listen
    /// subscribes to Photon events, so phase messages are handled only after it has been called.
    /// </summary>
    public class PvpGameStateMachineClient : IPvpStateMachine
    {
        readonly PvpGameStateMachine.Settings _settings;
        readonly Action _onBegin;
        readonly Func<bool> _isComplete;
        readonly Action _onComplete;
        readonly PvpTimer _timer;

        Action<string> _setState;
        bool _running;

        public PvpGameStateMachineClient(PvpGameStateMachine.Settings settings, Action onBegin,Func<bool> isComplete, Action onComplete, Action<int> onTimer)
        {
            _settings = settings;
            _onBegin = onBegin;
            _isComplete = isComplete;
            _onComplete = onComplete;
            _timer = new PvpTimer(onTimer);
        }

        public void Listen(Action<string> setState)
        {
            _setState = setState;
            PhotonNetwork.OnEventCall += OnEvent;
        }

        void Unlisten()
        {
            _setState = null;
            PhotonNetwork.OnEventCall -= OnEvent;
        }

        public void Start()
        {
            _running = true;
            _setState("Ожидание игроков...");
            // Starts a local countdown right away, before the host's first message; message 1
            // restarts it.
            _timer.Start(_settings.TimeWaitForOther);
            PvpBlock.Load().Close();
        }

        public void Stop()
        {
            // The guard makes repeated Stop calls do nothing, so the Photon handler is removed
            // only once.
            if (_running)
            {
                _running = false;
                Unlisten();
                _timer.Destroy();
            }
        }

        void OnEvent(byte eventcode, object content, int senderid)
        {
            if (eventcode != 0) return;

            D.Log("[PvpGameSceneView]", "OnEvent", content);

            // The payload is the one-byte array built by the host's Send; any other message value
            // falls through the switch and is ignored.
            var bytes = (byte[]) content;
            var msg = bytes[0];

            switch (msg)
            {
                case 1:
                    _timer.Start(_settings.TimeWaitForOther);
                    _setState("Отсчет до начала игры");
                    Future.DoWhile(WaitForStart);
                    break;
                case 2:
                    _onBegin();
                    _setState("Игра");
                    _timer.Start(_settings.TimeWaitForPlaying);
                    PvpBlock.Load().Open();
                    Future.DoWhile(Playing);

                    break;
                case 3:
                    _setState("Игра окончена");
                    _timer.Start(_settings.TimeWaitAfterEnd);
                    Future.DoWhile(End);
                    break;
            }
        }

        /// <summary>
        /// Only keeps the countdown display running; the client takes no action when it ends and
        /// waits for message 2.
        /// </summary>
        bool WaitForStart()
        {
            if (!_running) return false;
            return !_timer.Complete;
        }

        bool Playing()
        {
            if (!_running) return false;

            D.Log("[PvpGameStateMachine]", "Playing");

            // Unlike the host, finishing here queues nothing; the end phase begins only on message
            // 3.
            if (!_isComplete())
                return true;

            return false;
        }

        bool End()
        {
            if (!_running) return false;

            D.Error("[PvpGameStateMachine]", "END");

            if (!_timer.Complete)
                return true;

            Unlisten();
            _onComplete();
            _timer.Destroy();

            return false;
        }
    }
    
    /// <summary>
    /// Per-frame countdown used by both machines. Its Refresh loop starts in the constructor and
    /// runs until Destroy is called. Start only resets the remaining time, so one instance serves
    /// every phase.
    /// </summary>
    public class PvpTimer
    {
        readonly Action<int> _onTimer;

        bool _destroyed;
        float _time;
        bool _complete;
        
        public PvpTimer(Action<int> onTimer)
        {
            _onTimer = onTimer;
            // Reports 0 at once, so the timer display has a value before any countdown starts.
            _onTimer(0);
            Future.DoWhile(Refresh);
        }

        public bool Complete => _complete;

        public void Start(float seconds)
        {
            _time = seconds;
            // Clearing the flag here means a Complete check right after Start reads false, even
            // before Refresh runs.
            _complete = false;
        }

        bool Refresh()
        {
            if (_destroyed) return false;

            if (_time > 0)
            {
                _time -= Time.deltaTime;
                // Reports the rounded remainder: 9.6 seconds left shows 10, and 0.4 shows 0.
                _onTimer(Mathf.RoundToInt(_time));
                _complete = false;
                return true;
            }

            // Keeps returning true while idle, so a later Start resumes counting without needing a
            // new loop.
            _complete = true;
            return true;
        }
        
        public void Destroy()
        {
            _destroyed = true;
        }
    }
}
