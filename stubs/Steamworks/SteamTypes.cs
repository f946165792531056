// Stand-in for the Steamworks package: the id types and the result codes.
namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam
    }

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    // Here the game id is the app id itself.
    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t appId)
        {
            m_GameID = appId.m_AppId;
        }

        public static explicit operator ulong(CGameID id)
        {
            return id.m_GameID;
        }

        public override string ToString()
        {
            return m_GameID.ToString();
        }
    }
}
