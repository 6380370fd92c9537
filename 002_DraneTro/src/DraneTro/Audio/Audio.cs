using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Audio
{
    /// <summary>
    /// Players by sound id. A player's group is the part of its id before the first '/', so
    /// "music/theme" is in group "music"; an id without '/' is in group "". Mute flags are kept in
    /// PlayerPrefs.
    /// </summary>
    public static class Audio
    {
        private const string MUTED_KEY = "audio.muted.";

        private static readonly Dictionary<string, AudioPlayer> s_players = new Dictionary<string, AudioPlayer>();

        public static event Action<string, bool> groupMutedChanged;

        public static AudioPlayer GetPlayer(string id)
        {
            AudioPlayer player;
            if (!s_players.TryGetValue(id, out player))
            {
                var slash = id.IndexOf('/');
                player = new AudioPlayer(slash < 0 ? "" : id.Substring(0, slash));
                s_players.Add(id, player);
            }
            return player;
        }

        public static bool isGroupMuted(string group)
        {
            return PlayerPrefs.GetInt(MUTED_KEY + group, 0) != 0;
        }

        /// <summary>
        /// Muting stops the group's players; the event fires only when the flag changes.
        /// </summary>
        public static void SetGroupMuted(string group, bool muted)
        {
            if (isGroupMuted(group) == muted)
            {
                return;
            }
            PlayerPrefs.SetInt(MUTED_KEY + group, muted ? 1 : 0);
            if (muted)
            {
                foreach (var player in s_players.Values)
                {
                    if (player.group == group)
                    {
                        player.Stop();
                    }
                }
            }
            groupMutedChanged?.Invoke(group, muted);
        }
    }
}
