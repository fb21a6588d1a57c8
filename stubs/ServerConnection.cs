// Stand-in for the link to the game server: it keeps each message that the client sends, in
// order, sends nothing anywhere and answers nothing.
using System.Collections.Generic;

namespace Meridian59.Client
{
    internal sealed class ServerConnection
    {
        internal readonly List<object[]> Sent = new List<object[]>();

        internal void Send(params object[] message)
        {
            Sent.Add(message);
        }
    }
}
