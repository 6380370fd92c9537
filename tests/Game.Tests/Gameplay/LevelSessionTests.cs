/*
 * Drives a GameControl on a level built by Level.Build, stepping frames and waiting seconds to
 * check what it does on its own. The first test follows one session in order: startup in an
 * offline room, the camera following, event relays, a trap death and revive, the timed door win,
 * and leaving the room when the control is destroyed. The second test checks that pause reasons
 * are separate bits. It shows the clock counts only time with no reason set, and that only the
 * Gameplay reason freezes the character's hammer.
 */
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

namespace Game.Tests.Gameplay
{
    // GameControl on a level built by the test, with no game around it.
    public class LevelSessionTests : EngineTest
    {
        [Fact]
        public void ALevelGoesOfflineSpawnsItsCharacterAndRelaysItsEvents()
        {
            var game = Level.Build();
            // One frame is enough for the control to go offline, join a room, mark the player
            // ready and spawn the character at the StartPoint.
            Frames.Step(Frame);
            Assert.True(game.ready);
            Assert.True(PhotonNetwork.offlineMode);
            Assert.True(PhotonNetwork.inRoom);
            Assert.Equal(true, PhotonNetwork.player.CustomProperties["ready"]);
            var character = game.Character;
            Assert.Equal(new Vector3(2, 1, 0), character.transform.position);
            var camera = Object.FindObjectOfType<CameraFollow>().transform;
            // The offset is taken before the move so the next check shows the camera keeps the
            // same distance after the character jumps by (5,3,0).
            var offset = camera.position - character.transform.position;
            character.transform.position += new Vector3(5, 3, 0);
            Frames.Step(Frame);
            Assert.Equal(character.transform.position + offset, camera.position);

            // Each open handler stores its id and each close handler stores the id negated, so one
            // int tells an open from a close of the same id: chest 7 gives 7 and then -7.
            int coins = 0, doors = 0, deaths = 0, chest = 0, query = 0;
            Vector3 coinPoint = Vector3.zero;
            game.coinsAdded += (count, point) => { coins += count; coinPoint = point; };
            game.doorOpened += () => doors++;
            game.chestOpened += (id, kind) => chest = id;
            game.chestClosed += (id, kind) => chest = -id;
            game.queryOpened += id => query = id;
            game.queryClosed += id => query = -id;
            game.characterDead += () => deaths++;

            // Coins come with the point on screen where they were picked up.
            game.AddCoin(3, character.transform.position + Vector3.forward * 10);
            Assert.Equal(3, coins);
            // The expected point is the same world point run through the follow camera's Camera.
            Assert.Equal(camera.GetComponent<Camera>().WorldToScreenPoint(character.transform.position + Vector3.forward * 10), coinPoint);
            game.OpenChest(7, Chest.Kind.Golden);
            Assert.Equal(7, chest);
            game.CloseChest(7, Chest.Kind.Golden);
            Assert.Equal(-7, chest);
            game.OpenQuery(2);
            Assert.Equal(2, query);
            game.CloseQuery(2);
            Assert.Equal(-2, query);

            // A trap kills through the character's CharacterDeath: the controls go off until the revive.
            var trap = new GameObject("Trap").transform;
            character.GetComponent<CharacterDeath>().Kill(trap);
            Assert.Equal(1, deaths);
            Assert.False(game.CharacterControls.enabled);
            // The trap is at the origin and the character at (7,4,0) after the move, so a positive
            // x velocity means it was thrown away from the trap.
            Assert.True(character.GetComponent<Rigidbody>().velocity.x > 0);
            game.Revive();
            Assert.True(game.CharacterControls.enabled);

            // The door: its listeners first, then half a second later the character stops and the win plays.
            var win = character.GetComponent<WinAnimations>();
            game.OpenDoor(character);
            Assert.Equal(1, doors);
            // Two 0.3 s waits bracket the half-second delay: the win has not started at 0.3 s and
            // has at 0.6 s.
            Wait(0.3f);
            Assert.False(win.win);
            Wait(0.3f);
            Assert.True(win.win);
            Assert.Equal(1, win.anim.speed);
            Assert.False(win.m_hammer.gameObject.activeSelf);
            Assert.Equal(win.m_Root, win.m_box.transform.parent);
            // The IK fades out over a second, then is switched off.
            Wait(0.5f);
            var ik = character.GetComponent<FullBodyBipedIK>();
            Assert.InRange(ik.solver.IKPositionWeight, 0.3f, 0.7f);
            Wait(0.6f);
            Assert.False(ik.enabled);
            Assert.False(character.GetComponent<LookAtIK>().enabled);

            // The level leaves the offline room it made.
            Object.Destroy(game.gameObject);
            // Object.Destroy takes effect at the end of the frame, so one step must pass before
            // the room is left.
            Frames.Step(Frame);
            Assert.False(PhotonNetwork.inRoom);
        }

        [Fact]
        public void TheClockRunsOnlyWhileNoPauseReasonIsSetAndOnlyGameplayStopsTheCharacter()
        {
            var game = Level.Build();
            Frames.Step(Frame);
            var hammer = game.Character.m_hammer;
            // The clock starts with the level, so one second of play reads about 1.
            Wait(1);
            Assert.InRange(game.time, 0.95f, 1.05f);

            // Setting Chest and Query and then clearing only Chest leaves Query set, so the clock
            // stays near 1 through the next second.
            game.SetPaused(GameControl.PauseMask.Chest, true);
            game.SetPaused(GameControl.PauseMask.Query, true);
            game.SetPaused(GameControl.PauseMask.Chest, false);
            Wait(1);
            Assert.True(game.IsPaused(GameControl.PauseMask.Query));
            Assert.InRange(game.time, 0.95f, 1.05f);
            // A chest or query pause leaves the character swinging.
            game.Character.Move(Vector2.right);
            Wait(1);
            Assert.True(hammer.localPosition.x > 1);

            game.SetPaused(GameControl.PauseMask.Query, false);
            // With Gameplay set, the hammer stays where it was even after a new upward move.
            game.SetPaused(GameControl.PauseMask.Gameplay, true);
            var held = hammer.localPosition;
            game.Character.Move(Vector2.up);
            Wait(1);
            Assert.Equal(held, hammer.localPosition);
            game.SetPaused(GameControl.PauseMask.Gameplay, false);
            // The clock resumes from about 1 s, so half a second gives about 1.5: neither paused
            // second was counted.
            Wait(0.5f);
            Assert.False(game.IsPaused());
            Assert.InRange(game.time, 1.45f, 1.55f);
        }
    }
}
