// Stand-in for Steamworks.NET (namespace Steamworks): no Steam client runs here, so nobody is signed in: the Steam ID is nil and the name and language are empty.
namespace Steamworks
{
    /// <summary>A Steam account ID. Nil (0) means no account.</summary>
    public struct CSteamID
    {
        public static readonly CSteamID Nil = new CSteamID();

        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }
    }

    /// <summary>The signed-in user.</summary>
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return CSteamID.Nil;
        }
    }

    /// <summary>The signed-in user's friends and profile.</summary>
    public static class SteamFriends
    {
        /// <summary>The user's display name: empty, nobody is signed in.</summary>
        public static string GetPersonaName()
        {
            return string.Empty;
        }
    }

    /// <summary>The running game as Steam knows it.</summary>
    public static class SteamApps
    {
        /// <summary>The language the user picked for the game in Steam: empty, there is no Steam client.</summary>
        public static string GetCurrentGameLanguage()
        {
            return string.Empty;
        }
    }
}
