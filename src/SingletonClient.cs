namespace Meridian59.Client
{
    /// <summary>
    /// The client, made once as S, with its data, its settings and its link to the game server.
    /// </summary>
    internal abstract class SingletonClient<T, R, D, C, S>
        where D : new()
        where C : new()
        where S : SingletonClient<T, R, D, C, S>, new()
    {
        internal static S Singleton { get; } = new S();

        internal bool IsRunning { get; set; }

        internal D Data { get; } = new D();

        internal C Config { get; } = new C();

        internal ServerConnection ServerConnection { get; } = new ServerConnection();

        internal void SendUserCommandClaimShield(bool claim)
        {
            ServerConnection.Send("UserCommandClaimShield", claim);
        }
    }
}
