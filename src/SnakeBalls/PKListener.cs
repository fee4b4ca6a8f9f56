namespace SnakeBalls
{
    // The TCS game's state: OnStore while the skin store is open.
    public enum GameState { OnStart, OnStore }

    public static class PKListener
    {
        public static GameState State;
    }
}
