// Stand-in for Helpshift.IHelpshiftCampaignsDelegate (Helpshift SDK): the session and unread-count callbacks a
// scene object takes. The support service is not rebuilt, so nothing calls them.
namespace Helpshift
{
	public interface IHelpshiftCampaignsDelegate
	{
		void sessionBegan();
		void sessionEnded();
		void didReceiveUnreadMessagesCount(int count);
	}
}
