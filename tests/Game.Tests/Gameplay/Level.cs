/*
 * Builds in code the objects a level scene would hold and returns its GameControl. The start point
 * sits at (2,1,0), and a trigger chest with id 7 sits at (10,1,0), listed in a ChestSystem that
 * the GameControl is given.
 */
using UnityEngine;

namespace Game.Tests.Gameplay
{
    // What a level scene holds, built on the objects its scripts sit on.
    internal static class Level
    {
        public static GameControl Build()
        {
            new GameObject("StartPoint").AddComponent<StartPoint>().transform.position = new Vector3(2, 1, 0);
            var chest = new GameObject("Chest").AddComponent<Chest>();
            // The tests open and close the chest by this id, 7, and the chest test walks the
            // character to this position.
            chest.m_id = 7;
            chest.transform.position = new Vector3(10, 1, 0);
            chest.gameObject.AddComponent<Collider>().isTrigger = true;
            var chests = new GameObject("ChestSystem").AddComponent<ChestSystem>();
            chests.m_chests = new[] { chest };
            var game = new GameObject("GameControl").AddComponent<GameControl>();
            game.m_chestSystem = chests;
            return game;
        }
    }
}
