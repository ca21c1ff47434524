// Stand-in for Photon PUN's PhotonNetwork: no Photon server or room here, so this client is never the room's master client.
public static class PhotonNetwork
{
    /// <summary>True only for the master client of a joined room; no room is ever joined here.</summary>
    public static bool IsMasterClient
    {
        get { return false; }
    }
}
