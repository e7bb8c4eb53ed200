/*
 * Adds emote data, title data and restrictions to a named roleplay actor. The constructor passes
 * name, context ID, look and disposition up to the named actor and stores the emote and title
 * values itself. Restrictions is not a constructor argument and can only be replaced through its
 * setter.
 */
using Nuzzle.Protocol.Types.Game.Character.Restriction;
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Context.Roleplay
{
    public class GameRolePlayHumanoidInformations : GameRolePlayNamedActorInformations
    {
        private byte _emoteID;
        public byte EmoteID { get => _emoteID; set => _emoteID = value; }

        private double _emoteStartTime;
        public double EmoteStartTime { get => _emoteStartTime; set => _emoteStartTime = value; }

        private short _titleID;
        public short TitleID { get => _titleID; set => _titleID = value; }

        private string _titleParam;
        public string TitleParam { get => _titleParam; set => _titleParam = value; }

        /// <summary>
        /// This starts as a new restrictions object rather than null, so that Serialize, which
        /// writes it unconditionally, always has a block to write.
        /// </summary>
        private ActorRestrictionsInformations _restrictions = new ActorRestrictionsInformations();
        public ActorRestrictionsInformations Restrictions { get => _restrictions; set => _restrictions = value; }

        public GameRolePlayHumanoidInformations(byte emoteID, double emoteStartTime, short titleID, string titleParam, string name, int contextID, EntityLook look, EntityDispositionInformations disposition)
            : base(name, contextID, look, disposition)
        {
            EmoteID = emoteID;
            EmoteStartTime = emoteStartTime;
            TitleID = titleID;
            TitleParam = titleParam;
        }

        /// <summary>
        /// The named actor's fields, then the human block: restrictions, emote and title.
        /// </summary>
        public new void Serialize(NetworkMessage message)
        {
            // Because Serialize methods in this chain hide each other with new, the named actor's
            // version runs only through this explicit base call.
            base.Serialize(message);
            Restrictions.Serialize(message);
            message.WriterBuffer.writeByte(EmoteID);
            message.WriterBuffer.writeDouble(EmoteStartTime);
            message.WriterBuffer.writeShort(TitleID);
            message.WriterBuffer.writeUTF(TitleParam);
        }
    }
}
