namespace DraneTro.Async
{
    /// <summary>
    /// Changes every period, so an atom that reads it (Get) is computed again that often; the
    /// value is the number of periods passed.
    /// </summary>
    public class TimerAtom : ValueAtom<int>
    {
        public TimerAtom(float seconds) : base(0)
        {
            Timer.RunPeriodic(seconds, () => value++);
        }
    }
}
