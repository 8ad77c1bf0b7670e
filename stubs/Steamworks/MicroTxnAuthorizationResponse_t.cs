// Stand-in for Steamworks.MicroTxnAuthorizationResponse_t (Steamworks.NET): the user's answer to a Steam purchase.
namespace Steamworks
{
	public struct MicroTxnAuthorizationResponse_t
	{
		public ulong m_ulOrderID;
		public byte m_bAuthorized;
	}
}
