namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A multiplayer player, connected to the room roster.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only the library creates roster players.
        /// </summary>
        internal Player (string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl) {}
    }
}
