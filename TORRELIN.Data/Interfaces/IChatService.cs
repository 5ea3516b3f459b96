/*
 * Declares an XMPP chat contract over SharpXMPP: connect with a login and password, send to a JID,
 * read roster, topic and message lists, count unread messages, load stored chat data, and
 * disconnect.
 */
using SharpXMPP;
using System.Collections.Generic;
using System.Threading.Tasks;
using TORRELIN.Data.Helpers;
using TORRELIN.Data.Models;

namespace TORRELIN.Data.Interfaces
{
    public interface IChatService
    {
        /// <summary>
        /// The XmppClient is exposed get-only, so callers cannot replace it through this interface.
        /// </summary>
        XmppClient Client { get; }
        Task CreateClientConnectAsync(string login, string password);

        /// <summary>
        /// Sending is synchronous and reports its outcome as a bool, unlike the Task-returning
        /// reads.
        /// </summary>
        bool SendMessageTo(string jid, string message);

        Task<List<ChatDisplayModel>> GetRoasterMessageList();

        List<Topic> GetTopicList();

        Task<List<Message>> GetMessageListForRosterWithJID(string JID);

        void DisconnectXMPP();

        bool IsXMPPMessageFetchCompleted();

        Task<int> GetTotalUnReadMessageCount();

        void LoadChatDataFromDB();

        string GetClientJID();

    }
}
