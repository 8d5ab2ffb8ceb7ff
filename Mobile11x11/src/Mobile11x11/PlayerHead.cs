/*
 * Stores a player's head appearance as ten integer indices for facial parts and colours, with a
 * copy constructor for duplicating one.
 */
namespace Mobile11x11
{
    public class PlayerHead
    {
        public int Face;
        public int Eyes;
        public int Eyebrows;
        public int Nose;
        public int Mouth;
        public int Beard;
        public int Hair;
        public int SkinColor;
        public int HairColor;
        public int BeardColor;

        public PlayerHead()
        {
            // -1 in every field marks a head with no part or colour chosen yet.
            Face = Eyes = Eyebrows = Nose = Mouth = Beard = Hair = HairColor = SkinColor = BeardColor = -1;
        }

        /// <summary>
        /// Copies each of the ten fields, so the new head is independent of the source.
        /// </summary>
        public PlayerHead(PlayerHead head)
        {
            Face       = head.Face;
            Eyes       = head.Eyes;
            Eyebrows   = head.Eyebrows;
            Nose       = head.Nose;
            Mouth      = head.Mouth;
            Beard      = head.Beard;
            Hair       = head.Hair;
            HairColor  = head.HairColor;
            SkinColor  = head.SkinColor;
            BeardColor = head.BeardColor;
        }
    }
}
