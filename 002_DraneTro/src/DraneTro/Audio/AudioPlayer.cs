namespace DraneTro.Audio
{
    /// <summary>
    /// Nothing is heard: the player only keeps whether it is playing. A player of a muted group does
    /// not start.
    /// </summary>
    public class AudioPlayer
    {
        internal string group { get; }

        public bool isPlaying { get; private set; }

        internal AudioPlayer(string group)
        {
            this.group = group;
        }

        public void Play()
        {
            if (!Audio.isGroupMuted(group))
            {
                isPlaying = true;
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
