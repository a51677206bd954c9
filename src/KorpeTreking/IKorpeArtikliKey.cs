/*
 * Contract for an object identified by a kpID and artID pair.
 */
namespace SolviTec.KorpeTreking
{
    public interface IKorpeArtikliKey
    {
        short kpID { get; set; }
        int artID { get; set; }
    }
}
