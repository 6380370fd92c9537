// Stand-in for OEPFramework's EngineLoopManager: runs a loop's work; nothing in the program adds work to a loop.
namespace OEPFramework
{
    public static class EngineLoopManager
    {
        public static void Execute(int loop)
        {
        }
    }
}
