// Part of the game server stand-in: the chat (chat). A common message goes to every user online, an
// alliance message to the alliance's members online, each as a selrizo.ChatMessage: the sender's
// own copy is the reply, the others get it pushed under "chat". A quick message in a PvP match
// ("<opponent id>|<alias>") comes back to its sender, and the club the server plays answers it
// with the same message.
using System;

namespace GameServer
{
    public partial class GameService
    {
        public const int MaxChatLength = 256;

        private object Chat(Account a, selrizo.ChatRequest request)
        {
            string text = (request.message ?? string.Empty).Trim();
            if (text.Length == 0)
                return new Refusal(selrizo.CommonError.TOO_SHORT_STRING);
            if (text.Length > MaxChatLength)
                return new Refusal(selrizo.CommonError.TOO_LONG_STRING);
            switch (request.type)
            {
                case selrizo.ChatMessageType.COMMON:
                    return Broadcast(a, new selrizo.ChatMessage { type = request.type, common_message = ChatLine(a, text) }, null);
                case selrizo.ChatMessageType.ALLIANCE:
                    AllianceState s = MyAlliance(a);
                    if (s == null)
                        return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
                    selrizo.ChatMessage message = new selrizo.ChatMessage
                    {
                        type = request.type,
                        alliance_message = new selrizo.AllianceChatMessage { alliance_id = s.Info.aliance_id, common_message = ChatLine(a, text) },
                    };
                    return Broadcast(a, message, s);
                case selrizo.ChatMessageType.PVP:
                    PvpMatch m = CurrentMatch(a);
                    int bar = text.IndexOf('|');
                    if (m == null || bar < 0 || text.Substring(0, bar) != m.Opponent.profile_id.ToString())
                        return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
                    string alias = text.Substring(bar + 1);
                    a.Send("chat", new selrizo.ChatMessage { type = request.type, common_message = ChatLine(a, alias) });
                    return new selrizo.ChatMessage
                    {
                        type = request.type,
                        common_message = new selrizo.CommonChatMessage { sender_id = m.Opponent.profile_id, sender_display_name = m.Opponent.name, text = alias, date = Now, tshirt = m.Opponent.tshirt },
                    };
                default:
                    return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            }
        }

        private selrizo.CommonChatMessage ChatLine(Account a, string text)
        {
            return new selrizo.CommonChatMessage { sender_id = a.Profile.short_profile.profile_id, sender_display_name = ClubName(a), text = text, date = Now, tshirt = a.Detailed.tshirt };
        }

        /// <summary>Pushes a message to the users online (the alliance's members when one is given) but the sender, whose copy is returned as the reply.</summary>
        private selrizo.ChatMessage Broadcast(Account sender, selrizo.ChatMessage message, AllianceState alliance)
        {
            foreach (Session session in _sfs.Sessions)
                if (session.State is Account a && a.Session == session && a != sender && (alliance == null || MyAlliance(a) == alliance))
                    a.Send("chat", message);
            return message;
        }
    }
}
