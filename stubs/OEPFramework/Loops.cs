// Stand-in for OEPFramework's engine loops: the ids of the loops GameLoop pumps each frame.
namespace OEPFramework
{
    public static class Loops
    {
        public const int FIXED_UPDATE = 0;
        public const int UPDATE = 1;
        public const int LATE_UPDATE = 2;

        // The loop ids are fixed here, so there is nothing to register.
        public static void Setup()
        {
        }
    }
}
